/*
 * XML-mapped answer entry with a number, a PDF page, an optional audio file name and a duration,
 * implementing IAnswer. The duration is held as a TimeSpan but is read and written as an attribute
 * of total minutes through DurationString.
 */
using System;
using System.Xml.Serialization;

namespace ZenneTra.Kim
{
    [XmlRoot("Preparation")]
    public class Answer : ZenneTra.Kim.Interfaces.IAnswer
    {
        [XmlAttribute("Number")]
        public int Number { get; set; }

        [XmlAttribute("PDFPageNumber")]
        public int PDFPageNumber { get; set; }

        [XmlAttribute("WavFile")]
        public string WavFile { get; set; }

        [XmlIgnore]
        public TimeSpan Duration { get; set; }

        [XmlAttribute("Duration")]
        public string DurationString
        {
            // On a round trip, an attribute of 1.5 becomes 90 seconds and is written back as 1.5.
            // Both directions use the current culture's number format.
            get { return Duration.TotalMinutes.ToString(); }
            set { Duration = TimeSpan.FromMinutes(double.Parse(value)); }
        }

        public Answer()
        {
            Number = 0;
            PDFPageNumber = 0;
            Duration = TimeSpan.FromMinutes(0);
        }
    }
}
