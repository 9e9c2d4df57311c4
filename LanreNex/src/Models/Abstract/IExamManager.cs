/*
 * Holds an Exam together with where its data lives: a repository path, an object server host and
 * port, and the server, login, password and project for the TestReader and PrintKim databases.
 * PrintKimFlag and TestType sit alongside these.
 */
using LanreNex.Models.Entities;

namespace LanreNex.Models.Abstract
{
    public interface IExamManager
    {
        Exam ExamGia { get; set; }
        bool PrintKimFlag { get; set; }
        string RepositoryPath { get; set; }
        string ObjectServer { get; set; }
        int ObjectServerPort { get; set; }
        string TestReaderDBProject { get; set; }
        string TestReaderServerName { get; set; }
        string TestReaderServerLogin { get; set; }
        string TestReaderServerPassword { get; set; }
        string PrintKimDBProject { get; set; }
        string PrintKimServerName { get; set; }
        string PrintKimServerLogin { get; set; }
        string PrintKimServerPassword { get; set; }
        int TestType { get; set; }
    }
}
