/*
 * Flattens a project into one record that repeats every IExam field and every IExamManager
 * connection value, for TestReader, PrintKim and the object server, and adds Finished and
 * NewProject. SubjectNameExamDate is its own settable string beside SubjectName and ExamDate, so
 * nothing here keeps the three in step. Finished is an int while NewProject is a bool.
 */
using System;

namespace LanreNex.Models.Abstract
{
    public interface IProject
    {
        Guid ExamID { get; set; }
        int RegionCode { get; set; }
        int TestTypeCode { get; set; }
        int ExpertiseType { get; set; }
        int ExpertiseCount { get; set; }
        int ThirdCheck { get; set; }
        string RegionName { get; set; }
        int ERBDExamGlobalID { get; set; }
        int SubjectCode { get; set; }
        bool PrintKimFlag { get; set; }
        string SubjectName { get; set; }
        string ExamDate { get; set; }
        string SubjectNameExamDate { get; set; }
        string TestReaderDBProject { get; set; }
        string TestReaderServerName { get; set; }
        string TestReaderServerLogin { get; set; }
        string TestReaderServerPassword { get; set; }
        string PrintKimDBProject { get; set; }
        string PrintKimServerName { get; set; }
        string PrintKimServerLogin { get; set; }
        string PrintKimServerPassword { get; set; }
        string RepositoryPath { get; set; }
        string ObjectServer { get; set; }
        int ObjectServerPort { get; set; }
        int Finished { get; set; }
        bool NewProject { get; set; }
    }
}
