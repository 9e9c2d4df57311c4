/*
 * XML-mapped task of a variant with a number, a label, a type attribute and repeated Preparation
 * child elements. The constructor defaults Label to empty, Type to simple and Preparations to an
 * empty list.
 */
using System;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace ZenneTra.Kim
{
    [XmlRoot("Task")]
    public class Task : Interfaces.ITask
    {
        [XmlAttribute("Number")]
        public int Number { get; set; }

        [XmlAttribute("Label")]
        public string Label { get; set; }

        [XmlAttribute("Type")]
        public TaskType Type { get; set; }

        [XmlElement("Preparation")]
        public List<Preparation> Preparations { get; set; }

        public Task() => (Number, Label, Type, Preparations) = (0, string.Empty, TaskType.simple, new List<Preparation>());
    }

}
