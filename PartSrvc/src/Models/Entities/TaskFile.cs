/*
 * Plain ITaskFile implementation in which every member is an auto-property. The constructor sets
 * starting values only for the error flag, the format-check flag and Ovz.
 */
namespace PartSrvc.Models.Entities 
{
    public class TaskFile : Abstract.ITaskFile
    {
        public int SubjectCode { get; set; }
        public string FileName { get; set; }
        public string KimNumber { get; set; }
        public string BarcodeAB { get; set; }
        public int KimVariant { get; set; }
        public string TaskType { get; set; }
        public string Format { get; set; }
        public string FullDirectory { get; set; }
        public string FileSource { get; set; }
        public bool Error { get; set; }
        public string Description { get; set; }
        public bool Checked { get; set; }
        public Abstract.IXmlTask Xmltask { get; set; }
        public Abstract.IXmlDescription Xmldescription { get; set; }
        public string Identifier { get; set; }
        public int TestType { get; set; }
        public string PackName { get; set; }
        public string PackDirectory { get; set; }
        public string PartName { get; set; }
        public string PartDirectory { get; set; }
        public int Station { get; set; }
        public int Ovz { get; set; }
        public System.DateTime StartExamTime { get; set; }
        public System.TimeSpan AudioLenghtSum { get; set; }
        /// <summary>
        /// The constructor leaves this null, so code that records an exception must create the
        /// dictionary first.
        /// </summary>
        public System.Collections.Generic.Dictionary<int, System.Exception> Exceptions { get; set; }
        public bool CheckedFileFormat { get; set; }
        public int AnswersAllCount { get; set; }
        public int AnswersABCount { get; set; }
        public int AnswersCCount { get; set; }
        public string AnswersCList { get; set; }
        public int IsEmpty { get; set; }
        public int UseBlankC { get; set; }
        /// <summary>
        /// Also starts null, as do Xmltask, Xmldescription and every string member, because the
        /// constructor never sets them.
        /// </summary>
        public System.Collections.Generic.List<Entities.AnswerKoge> AnswersAB { get; set; }

        /* КОНСТРУКТОР */
        public TaskFile()
        {
            // These three assignments give the same values a new object gets anyway (false, false
            // and 0). The other numeric members start at zero, and StartExamTime and
            // AudioLenghtSum start at their default values.
            this.Error = false;
            this.CheckedFileFormat = false;
            Ovz = 0;
        }
    }
}
