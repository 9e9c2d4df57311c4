/*
 * Describes one task served from an object server by host and port, tied to an exam global id, an
 * identifier, a station Guid and an optional MaskThird. Five sub-tasks, numbered 131, 132, 14, 151
 * and 152, each carry the same four values: a station exam task id, a file format, a permission
 * flag and an opened flag.
 */
using System;

namespace LanreNex.Models.Abstract
{
    public interface ITask
    {
        int ERBDExamGlobalID { get; set; }
        string ObjectServer { get; set; }
        int ObjectServerPort { get; set; }
        string TaskName { get; set; }
        string Identifier { get; set; }
        int? MaskThird { get; set; }
        Guid StationID { get; set; }

        string StationExamTasks131ID { get; set; }
        string Task131Format { get; set; }
        bool Task131Permission { get; set; }
        bool Task131Opened { get; set; }

        string StationExamTasks132ID { get; set; }
        string Task132Format { get; set; }
        bool Task132Permission { get; set; }
        bool Task132Opened { get; set; }

        string StationExamTasks14ID { get; set; }
        string Task14Format { get; set; }
        bool Task14Permission { get; set; }
        bool Task14Opened { get; set; }

        string StationExamTasks151ID { get; set; }
        string Task151Format { get; set; }
        bool Task151Permission { get; set; }
        bool Task151Opened { get; set; }

        string StationExamTasks152ID { get; set; }
        string Task152Format { get; set; }
        bool Task152Permission { get; set; }
        bool Task152Opened { get; set; }

        bool IsExist { get; set; }

        /// <summary>
        /// Has no body here, so how a TaskType maps to one of the five format properties, and what
        /// an unknown type returns, is decided by each implementer.
        /// </summary>
        string GetFormat(int TaskType);

        /// <summary>
        /// Members from here down describe the task itself: barcode, type, expanded count and list,
        /// IsEmpty as an int, KimNumber as an int, and ShortCount.
        /// </summary>
        string BarcodeAB { get; set; }
        int TaskType { get; set; }
        int ExpandedCount { get; set; }
        string ExpandedList { get; set; }
        int IsEmpty { get; set; }
        int KimNumber { get; set; }
        int ShortCount { get; set; }
    }
}
