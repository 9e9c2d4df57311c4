/*
 * Contract for one task file record. It holds where the file lies on disk (file, pack and part
 * directories), the exam data it belongs to (subject, KIM number, variant, barcode), check and
 * error flags, and answer counts. Task and description details sit in nested IXmlTask and
 * IXmlDescription objects.
 */
namespace PartSrvc.Models.Abstract    
{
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
        Abstract.IXmlTask Xmltask { get; set; }
        Abstract.IXmlDescription Xmldescription { get; set; }
        string Identifier { get; set; }
        int TestType { get; set; }
        string PackName { get; set; }
        string PackDirectory { get; set; }
        string PartName { get; set; }
        string PartDirectory { get; set; }
        int Station { get; set; }
        int Ovz { get; set; }
        System.DateTime StartExamTime { get; set; }
        System.TimeSpan AudioLenghtSum { get; set; }
        /// <summary>
        /// Int keys let several exceptions be kept for one file. The interface sets no initial
        /// value, so each implementer decides whether the dictionary starts null.
        /// </summary>
        System.Collections.Generic.Dictionary<int, System.Exception> Exceptions { get; set; }
        bool CheckedFileFormat { get; set; }
        int AnswersAllCount { get; set; }
        int AnswersABCount { get; set; }
        int AnswersCCount { get; set; }
        string AnswersCList { get; set; }
        int IsEmpty { get; set; }
        int UseBlankC { get; set; }
        System.Collections.Generic.List<Entities.AnswerKoge> AnswersAB { get; set; }
    }
}
