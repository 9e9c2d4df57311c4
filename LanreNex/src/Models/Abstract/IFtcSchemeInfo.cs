/*
 * Declares a scheme's version and date, both as strings, and a type code.
 */
namespace LanreNex.Models.Abstract
{
    public interface IFtcSchemeInfo
    {
        string Version { get; set; }
        string Date { get; set; }
        int TypeCode { get; set; }
    }
}
