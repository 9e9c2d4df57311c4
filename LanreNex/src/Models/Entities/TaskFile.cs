/*
 * Collects everything known about one answer file during import. This covers subject, file name,
 * KIM number, barcode, variant, task type as text, format, directories, the source path, and error
 * and checked state. It also holds the parsed XML task and description, package and part names,
 * station, exam start time, total audio length, exceptions keyed by integer, answer counts, and
 * the AB answers as AnswerKoge entries.
 */
using LanreNex.Models.Abstract;
using PartSrvc.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    public class TaskFile : ITaskFile
    {
        /// <summary>
        /// Error, CheckedFileFormat and Ovz are set to their default values. Exceptions, AnswersAB
        /// and the XML parts stay null until assigned.
        /// </summary>
        public TaskFile()
        {
            Error = false;
            CheckedFileFormat = false;
            Ovz = 0;
        }
        public int SubjectCode { get; set; }
        public string FileName { get; set; }
        public string KimNumber { get; set; }
        public string BarcodeAB { get; set; }
        public int KimVariant { get; set; }
        /// <summary>
        /// TaskType is text here, unlike the integer TaskType on Task, so callers must convert
        /// between the two.
        /// </summary>
        public string TaskType { get; set; }
        public string Format { get; set; }
        public string FullDirectory { get; set; }
        //Путь полный путь до исходного файла в компьютере пользователя.
        public string FileSource { get; set; }
        public bool Error { get; set; }
        public string Description { get; set; }
        public bool Checked { get; set; }

        public IXmlTask Xmltask { get; set; }
        public IXmlDescription Xmldescription { get; set; }
        public string Identifier { get; set; }
        public int TestType { get; set; }

        public string PackName { get; set; }
        public string PackDirectory { get; set; }
        public string PartName { get; set; }
        public string PartDirectory { get; set; }
        public int Station { get; set; }
        public int Ovz { get; set; }
        public DateTime StartExamTime { get; set; }
        public TimeSpan AudioLenghtSum { get; set; }
        /// <summary>
        /// Null until assigned, so code adding entries must create the dictionary first.
        /// </summary>
        public Dictionary<int,Exception> Exceptions { get; set; }
        public bool CheckedFileFormat { get; set; }
        public int AnswersAllCount { get; set; }
        public int AnswersABCount { get; set; }
        public int AnswersCCount { get; set; }
        public string AnswersCList { get; set; }
        public int IsEmpty { get; set; }
        public int UseBlankC { get; set; }
        public List<AnswerKoge> AnswersAB { get; set; }
    }
}
