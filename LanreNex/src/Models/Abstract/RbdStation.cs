/*
 * Holds one station's Guid, government and station codes, and name, together with the tasks
 * exported for that station.
 */
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public class RbdStation : IRbdStation
    {
        public Guid Id { get; set; }
        public int GovernmentCode { get; set; }
        public int StationCode { get; set; }
        public string StationName { get; set; }
        public List<IRbdTask> Tasks { get; set; }
    }
}
