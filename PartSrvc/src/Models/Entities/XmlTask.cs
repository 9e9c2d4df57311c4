/*
 * IXmlTask implementation whose constructor sets every string member to an empty string, so a new
 * object holds no null strings. Its bool flags start false and Variant starts at zero.
 */
namespace PartSrvc.Models.Entities 
{
    public class XmlTask : Abstract.IXmlTask
    {
        public string TaskNum { get; set; }
        public string BarcodeAB { get; set; }
        public int Variant { get; set; }
        public bool Added { get; set; }
        public bool EmptyTask { get; set; }
        public bool failureFile13 { get; set; }
        public bool failureFile14 { get; set; }
        public bool failureFile15 { get; set; }
        public bool failureFile16 { get; set; }
        public bool EnableFile131 { get; set; }
        public bool EnableFile132 { get; set; }
        public bool EnableFile14 { get; set; }
        public bool EnableFile15 { get; set; }
        public bool EnableFile16 { get; set; }
        public string FileOld13 { get; set; }
        public string FileOld14 { get; set; }
        public string FileOld15 { get; set; }
        public string FileOld16 { get; set; }
        public string FileNew13 { get; set; }
        public string FileNew14 { get; set; }
        public string FileNew15 { get; set; }
        public string FileNew16 { get; set; }

        /* КОНСТРУКТОР */
        public XmlTask()
        {
            // This list covers all ten string members: TaskNum, BarcodeAB and the eight old and
            // new file names. A string property added later starts null unless it is also set
            // here.
            TaskNum = "";
            BarcodeAB = "";
            FileOld13 = "";
            FileOld14 = "";
            FileOld15 = "";
            FileOld16 = "";
            FileNew13 = "";
            FileNew14 = "";
            FileNew15 = "";
            FileNew16 = "";
        }
    }
}
