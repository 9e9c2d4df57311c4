/*
 * Top of the hierarchy: a region code and name holding its governments.
 */
using System.Collections.Generic;

namespace LanreNex.Models.ReceiptStation
{
    public interface IRegion
    {
        int RegionCode { get; set; }
        string RegionName { get; set; }
        IList<IGovernment> Governments { get; set; }
    }
}
