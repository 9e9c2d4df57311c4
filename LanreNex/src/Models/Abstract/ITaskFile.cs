/*
 * Every member is a read-write property with no initializer, so an implementer sets each value and
 * nothing here keeps the fields consistent with each other.
 */
using LanreNex.Models.Entities;
using PartSrvc.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    /// <summary>
    /// One answer file found in a package, with its location, its parsed XML, answer counts and
    /// errors. Exceptions are keyed by int.
    /// </summary>
    public interface ITaskFile
    {
        int SubjectCode { get; set; }
        string FileName { get; set; }
        string KimNumber { get; set; }
        string BarcodeAB { get; set; }
        int KimVariant { get; set; }
        string TaskType { get; set; }
        string Format { get; set; }
        string FullDirectory { get; set; }
        string FileSource { get; set; }
        string Description { get; set; }
        bool Checked { get; set; }
        bool Error { get; set; }
        IXmlTask Xmltask { get; set; }
        IXmlDescription Xmldescription { get; set; }
        string Identifier { get; set; }
        int TestType { get; set; }
        string PackName { get; set; }
        string PackDirectory { get; set; }
        string PartName { get; set; }
        string PartDirectory { get; set; }
        int Station { get; set; }
        int Ovz { get; set; }
        DateTime StartExamTime { get; set; }
        TimeSpan AudioLenghtSum { get; set; }
        /// <summary>
        /// Nothing in this contract creates the dictionary, so it may be null until an implementer
        /// assigns one.
        /// </summary>
        Dictionary<int, Exception> Exceptions { get; set; }
        bool CheckedFileFormat { get; set; }
        /// <summary>
        /// Each count is set separately, and nothing here requires AnswersAllCount to equal
        /// AnswersABCount plus AnswersCCount.
        /// </summary>
        int AnswersAllCount { get; set; }
        int AnswersABCount { get; set; }
        int AnswersCCount { get; set; }
        /// <summary>
        /// Unlike AnswersAB, this is a single string and not a collection.
        /// </summary>
        string AnswersCList { get; set; }
        /// <summary>
        /// IsEmpty and UseBlankC are int, not bool, and nothing here limits them to 0 and 1.
        /// </summary>
        int IsEmpty { get; set; }
        int UseBlankC { get; set; }
        List<AnswerKoge> AnswersAB { get; set; }
    }
}
