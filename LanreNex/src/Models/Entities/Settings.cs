/*
 * Holds region code and name, transfer mode, station module, test type code and name, and
 * check-station mode.
 */
using LanreNex.Models.Abstract;

namespace LanreNex.Models.Entities
{
    public class Settings : ISettings
    {
        /// <summary>
        /// STATION_MODULE is nullable, but a new instance starts with 0 rather than null.
        /// </summary>
        public Settings()
        {
            STATION_MODULE = 0;
        }

        public int RegionCode { get; set; }
        public string RegionName { get; set; }
        public int TRANSFER_MODE { get; set; }
        public int? STATION_MODULE { get; set; }
        public int TestTypeCode { get; set; }
        public string TestTypeName { get; set; }
        public int CheckStationMode { get; set; }
    }


}
