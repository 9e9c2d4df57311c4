/*
 * Contract for the descriptive part of a task file: station, auditorium, package name, checkpoint
 * and option.
 */
namespace PartSrvc.Models.Abstract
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
