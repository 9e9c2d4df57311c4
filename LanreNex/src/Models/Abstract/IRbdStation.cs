/*
 * Describes one station by Guid, government code, station code and name, with its task list.
 */
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IRbdStation
    {
        Guid Id { get; set; }
        int GovernmentCode { get; set; }
        int StationCode { get; set; }
        string StationName { get; set; }
        List<IRbdTask> Tasks { get; set; }
    }
}
