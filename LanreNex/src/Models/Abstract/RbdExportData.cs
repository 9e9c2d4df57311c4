/*
 * Groups the stations, each with its tasks, exported for one exam identified by a Guid.
 */
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public class RbdExportData : IRbdExportData
    {
        public Guid ExamId { get; set; }
        public List<IRbdStation> Stations { get; set; }
    }
}
