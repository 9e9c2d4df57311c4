/*
 * Declares region code and name, transfer mode, an optional station module, test type code and
 * name, and check station mode.
 */
namespace LanreNex.Models.Abstract
{
    public interface ISettings
    {
        int RegionCode { get; set; }
        string RegionName { get; set; }
        int TRANSFER_MODE { get; set; }
        int? STATION_MODULE { get; set; }
        int TestTypeCode { get; set; }
        string TestTypeName { get; set; }
        int CheckStationMode { get; set; }
    }
}
