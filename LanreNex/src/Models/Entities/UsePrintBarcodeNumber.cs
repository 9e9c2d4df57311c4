/*
 * Holds a printed task number with its subject code, exam date text, variant, and four barcode
 * strings (AB, R, C and C2). The constructor sets the task number and barcodes to empty strings,
 * while ExamDate stays null and IsExist stays false.
 */
namespace LanreNex.Models.Entities
{
    public class UsePrintBarcodeNumber
    {           
        public UsePrintBarcodeNumber()
        {
            TaskNumber = "";
            Barcode_AB = "";
            Barcode_R = "";
            Barcode_C = "";
            Barcode_C2 = "";
        }
        public bool IsExist { get; set; }
        public string TaskNumber { get; set; }
        public int SubjectCode { get; set; }
        public string ExamDate { get; set; }
        public int Variant { get; set; }
        public string Barcode_AB { get; set; }
        public string Barcode_R { get; set; }
        public string Barcode_C { get; set; }
        public string Barcode_C2 { get; set; }
    }
}
