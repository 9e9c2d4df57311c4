/*
 * Plain data holder for subject, variant and region codes, an exam date and several string fields,
 * implementing ICsv. Its constructor sets every property, so the string fields start empty rather
 * than null and the date starts at DateTime.MinValue.
 */
using System;

namespace ZenneTra.Csv
{
    public class Csv : Interfaces.ICsv
    {
        public int UnusedField0 { get; set; }
        public int SubjectCode { get; set; }        
        public DateTime ExamDate { get; set; }
        public string KimNo { get; set; }
        public string BarCode { get; set; }
        public string UnusedField1 { get; set; }
        public string UnusedField2 { get; set; }
        public string UnusedField3 { get; set; }
        public int VariantCode { get; set; }
        public int RegionCode { get; set; }

        public Csv() => (UnusedField0, SubjectCode, ExamDate,KimNo, BarCode, UnusedField1, UnusedField2, UnusedField3, VariantCode,RegionCode)
                        = (0,0,DateTime.MinValue,string.Empty,string.Empty,string.Empty,string.Empty,string.Empty,0,0);
    }
}
