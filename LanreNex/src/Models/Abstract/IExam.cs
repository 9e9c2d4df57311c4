/*
 * Describes one exam: its Guid and ERBD global id, subject, region, expertise type and count,
 * ThirdCheck as an int, and test type. ExamDate is a string, not a DateTime.
 */
using System;

namespace LanreNex.Models.Abstract
{
    public interface IExam
    {
        Guid ExamID { get; set; }
        int ERBDExamGlobalID { get; set; }
        int SubjectCode { get; set; }
        string SubjectName { get; set; }
        string ExamDate { get; set; }
        int RegionCode { get; set; }
        string RegionName { get; set; }
        int ExpertiseType { get; set; }
        int ExpertiseCount { get; set; }
        int ThirdCheck { get; set; }
        int TestTypeCode { get; set; }
    }
}
