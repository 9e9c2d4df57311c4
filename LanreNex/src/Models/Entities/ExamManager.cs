/*
 * Wraps an Exam record with the settings for working on it. These are the test type, a print-KIM
 * flag, a repository path, the object server host and port, and the project, server, login and
 * password for two databases. The full constructor builds a new Exam from its arguments and
 * composes SubjectNameExamDate. The parameterless constructor leaves ExamGia null.
 */
using LanreNex.Models.Abstract;
using System;

namespace LanreNex.Models.Entities
{
    public class ExamManager : IExamManager
    {
        /// <summary>
        /// ExamGia stays null here, so a caller must assign it before reading any exam fields.
        /// </summary>
        public ExamManager()
        {
        }

        public ExamManager(Guid examID,
            int erbdExamGlobalID,
            int subjectCode,
            string subjectName,
            string examDate,
            int regionCode,
            string regionName,
            int expertiseType,
            int expertiseCount,
            int thirdCheck,
            int testType)
        {
            ExamGia = new Exam();
            ExamGia.ExamID = examID;
            ExamGia.ERBDExamGlobalID = erbdExamGlobalID;
            ExamGia.SubjectCode = subjectCode;
            ExamGia.SubjectName = subjectName;
            ExamGia.ExamDate = examDate;
            // For example, subjectName "Physics" and examDate "X" give "Physics (X)".
            ExamGia.SubjectNameExamDate = String.Format("{0} ({1})", subjectName, examDate);
            ExamGia.RegionCode = regionCode;
            ExamGia.RegionName = regionName;
            ExamGia.ExpertiseType = expertiseType;
            ExamGia.ExpertiseCount = expertiseCount;
            ExamGia.ThirdCheck = thirdCheck;
            ExamGia.TestTypeCode = testType;
            // testType is stored twice, in ExamGia.TestTypeCode and in TestType. These are
            // separate integers, so changing one later does not change the other.
            TestType = testType;
        }
        
        public Exam ExamGia { get; set; }
        
        public int TestType { get; set; }
        public bool PrintKimFlag { get; set; }
        public string RepositoryPath { get; set; }
        public string ObjectServer { get; set; }
        public int ObjectServerPort { get; set; }
        public string TestReaderDBProject { get; set; }
        public string TestReaderServerName { get; set; }
        public string TestReaderServerLogin { get; set; }
        public string TestReaderServerPassword { get; set; }
        public string PrintKimDBProject { get; set; }
        public string PrintKimServerName { get; set; }
        public string PrintKimServerLogin { get; set; }
        public string PrintKimServerPassword { get; set; }
    }

}
