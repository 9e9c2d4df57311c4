/*
 * Describes a task entry purely as read-write properties: number, barcode, variant, two state
 * flags, then failure flags, enable flags and old/new file strings for 13, 14 and 15.
 */
namespace LanreNex.Models.Abstract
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
        /// <summary>
        /// Groups 13 and 15 each have two enable flags, while 14 has only one.
        /// </summary>
        bool EnableFile131 { get; set; }
        bool EnableFile132 { get; set; }
        bool EnableFile14 { get; set; }
        bool EnableFile151 { get; set; }
        bool EnableFile152 { get; set; }
        string FileOld13 { get; set; }
        string FileOld14 { get; set; }
        string FileOld15 { get; set; }
        string FileNew13 { get; set; }
        string FileNew14 { get; set; }
        string FileNew15 { get; set; }
    }
}
