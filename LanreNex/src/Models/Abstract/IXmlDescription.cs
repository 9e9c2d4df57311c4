/*
 * Declares station and auditorium codes as strings, a package name, a check point and an option
 * number.
 */
namespace LanreNex.Models.Abstract
{
    public interface IXmlDescription
    {
        string StationCode { get; set; }
        string AuditoriumCode { get; set; }
        string PackageName { get; set; }
        int CheckPoint { get; set; }
        int Option { get; set; }
    }
}
