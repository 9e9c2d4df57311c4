/*
 * Plain IXmlDescription implementation with no constructor, so its strings start null and its ints
 * start at zero.
 */
namespace PartSrvc.Models.Entities
{
    public class XmlDescription : Abstract.IXmlDescription
    {
        public string StationCode { get; set; }
        public string AuditoriumCode { get; set; }
        public string PackageName { get; set; }
        public int CheckPoint { get; set; }
        public int Option { get; set; }
    }
}
