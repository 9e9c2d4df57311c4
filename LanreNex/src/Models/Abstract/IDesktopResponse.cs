/*
 * Describes a station's response: export time, station Guid, a DesktopExpertise, and the checked
 * tasks and protocols it carries.
 */
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IDesktopResponse
    {
        DateTime ExportTime { get; set; }
        Guid StationId { get; set; }
        DesktopExpertise DesktopExpertise { get; set; }
        IList<CheckedTask> CheckedTasks { get; set; }
        IList<Protocol> Protocols { get; set; }
    }
}
