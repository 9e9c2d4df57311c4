/*
 * Contract for per-task data: task number, barcode, variant and status flags, plus failure flags,
 * enable flags and old and new file names for each numbered suffix from 13 to 16.
 */
namespace PartSrvc.Models.Abstract    
{
    public interface IXmlTask
    {
        string TaskNum { get; set; }
        string BarcodeAB { get; set; }
        int Variant { get; set; }
        bool Added { get; set; }
        bool EmptyTask { get; set; }
        bool failureFile13 { get; set; }
        bool failureFile14 { get; set; }
        bool failureFile15 { get; set; }
        bool failureFile16 { get; set; }
        /// <summary>
        /// Suffix 13 has two enable flags, 131 and 132, but only one failure flag and one old and
        /// new name pair.
        /// </summary>
        bool EnableFile131 { get; set; }
        bool EnableFile132 { get; set; }
        bool EnableFile14 { get; set; }
        bool EnableFile15 { get; set; }
        bool EnableFile16 { get; set; }
        string FileOld13 { get; set; }
        string FileOld14 { get; set; }
        string FileOld15 { get; set; }
        string FileOld16 { get; set; }
        string FileNew13 { get; set; }
        string FileNew14 { get; set; }
        string FileNew15 { get; set; }
        string FileNew16 { get; set; }
    }
}
