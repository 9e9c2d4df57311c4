/*
 * Pairs a DesktopResponse with a MessagePack, a file name and path, and a Checked flag.
 */
using LanreNex.Models.Entities;

namespace LanreNex.Models.Abstract
{
    public interface IDesktopResponseManager
    {
        DesktopResponse DesktopResponse { get; set; }
        MessagePack MessagePack { get; set; }
        string FileName { get; set; }
        string FilePath { get; set; }
        bool Checked { get; set; }
    }
}
