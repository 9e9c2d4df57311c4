using LanreNex.Models.Abstract;

namespace LanreNex.Models.Entities
{
    public class XmlTask : IXmlTask
    {
        /// <summary>
        /// The string fields start empty so path building and comparisons need no null checks.
        /// </summary>
        public XmlTask()
        {
            TaskNum = "";
            BarcodeAB = "";

            FileOld13 = "";
            FileOld14 = "";
            FileOld15 = "";

            FileNew13= "";
            FileNew14= "";
            FileNew15 = "";
        }

        public string TaskNum { get; set; }
        public string BarcodeAB { get; set; }
        public int Variant { get; set; }
        public bool Added { get; set; }
        public bool EmptyTask { get; set; }
        /// <summary>
        /// There is one failure flag per file group (13, 14, 15), while the enable flags are split
        /// per task (131, 132, 14, 151, 152).
        /// </summary>
        public bool failureFile13 { get; set; }
        public bool failureFile14 { get; set; }
        public bool failureFile15 { get; set; }

        // Разрешение на добавления 131 задания
        public bool EnableFile131 { get; set; }
        // Разрешение на добавления 132 задания
        public bool EnableFile132 { get; set; }
        // Разрешение на добавления 14 задания
        public bool EnableFile14 { get; set; }
        // Разрешение на добавления 151 задания
        public bool EnableFile151 { get; set; }
        // Разрешение на добавления 152 задания
        public bool EnableFile152 { get; set; }

        // Имя файла на экзаменаторе 13 (бумага)
        public string FileOld13 { get; set; }
        // Имя файла на экзаменаторе 14 (ин. язык)
        public string FileOld14 { get; set; }
        // Имя файла на экзаменаторе 15 (комп.)
        public string FileOld15 { get; set; }
        /// <summary>
        /// These hold the new file names matching the FileOld fields above, using the same 13/14/15
        /// grouping.
        /// </summary>
        public string FileNew13 { get; set; }
        public string FileNew14 { get; set; }
        public string FileNew15 { get; set; }

    }
}
