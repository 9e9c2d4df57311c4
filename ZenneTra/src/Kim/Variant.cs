/*
 * Root of a KIM XML document, holding the subject and variant codes, the exam date and the tasks
 * written as repeated Task elements. The date reaches the XML only through ExamDateString. A new
 * Variant defaults its date to the current moment.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace ZenneTra.Kim
{
    [XmlRoot("Variant", Namespace = "")]
    public class Variant : ZenneTra.Kim.Interfaces.IVariant
    {
        [XmlAttribute("SubjectCode")]
        public int SubjectCode { get; set; }

        [XmlAttribute("VariantCode")]
        public int VariantCode { get; set; }

        [XmlIgnore]
        public DateTime ExamDate { get; set; }

        [XmlAttribute("ExamDate")]
        public string ExamDateString
        {
            // Written as year.month.day with no time, so any time of day is lost on save. Parsing
            // back uses the current culture.
            get { return ExamDate.ToString("yyyy.MM.dd"); }
            set { ExamDate = DateTime.Parse(value); }
        }

        [XmlElement(ElementName = "Task", Order = 1)]
        public List<Task> Tasks { get; set; }

        public Variant() => (SubjectCode, VariantCode, ExamDate, Tasks) = (0, 0, DateTime.Now, new List<Task>());
    }
}
