/*
 * Holds station and auditorium codes as text, a package name, and integer check-point and option
 * values.
 */
using LanreNex.Models.Abstract;

namespace LanreNex.Models.Entities
{
    public class XmlDescription: IXmlDescription
    {
        public string StationCode { get; set; }
        public string AuditoriumCode { get; set; }
        public string PackageName { get; set; }
        public int CheckPoint { get; set; }
        public int Option { get; set; }
    }
}
