/*
 * XML-mapped preparation step of a task: a number, a PDF page, an optional audio file name, a
 * duration stored in minutes, and the answers that follow it. Answers are written as repeated
 * Answer elements directly inside the Preparation element. The constructor starts them as an empty
 * list.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace ZenneTra.Kim
{
    [XmlRoot("Preparation")]
    public class Preparation : Interfaces.IPreparation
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
        public string Durationstring
        {
            // Uses the same minutes conversion as Answer.DurationString, which depends on the
            // current culture in both directions.
            get { return Duration.TotalMinutes.ToString(); }
            set { Duration = TimeSpan.FromMinutes(double.Parse(value)); }
        }
        [XmlElement("Answer")]
        public List<Answer> Answers { get; set; }

        public Preparation()
        {
            Number = 0;
            PDFPageNumber = 0;
            Duration = TimeSpan.FromMinutes(0);
            Answers = new List<Answer>();
        }
    }
}
