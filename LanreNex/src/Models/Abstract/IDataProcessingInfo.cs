/*
 * Groups the context a processing step works with: the current user, the AIS and Erbd connection
 * settings, general settings, FtcSchemeInfo, and test type, project and center codes. Department
 * is read-only through this interface.
 */
using LanreNex.Models.Entities;

namespace LanreNex.Models.Abstract
{
    public interface IDataProcessingInfo
    {
        IUser UserGia { get; set; }
        IAISDBSetting AISDataBaseSetting { get; set; }
        IErbdSetting ErbdSetting { get; set; }
        ISettings Settings { get; set; }
        IFtcSchemeInfo FtcSchemeInf { get; set; }

        int TestTypeCode { get; set; }
        int ProjectCode { get; set; }
        int CenterCode { get; set; }
        string Department { get; }
    }
}
