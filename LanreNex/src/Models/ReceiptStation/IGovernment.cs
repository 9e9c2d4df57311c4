/*
 * Declares a government entry with a code, names and its list of IStation stations, the middle
 * level between IRegion and IStation.
 */
using System.Collections.Generic;

namespace LanreNex.Models.ReceiptStation
{
    public interface IGovernment
    {
        int GovernmentCode { get; set; }
        string GovernmentName { get; set; }
        string GovernmentShotName { get; set; }
        string CodeAndShotName { get; set; }
        IList<IStation> Stations { get; set; }
    }
}
