/*
 * Groups the stations to export, with their tasks, under one exam Guid.
 */
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IRbdExportData
    {
        Guid ExamId { get; set; }
        List<IRbdStation> Stations { get; set; }
    }
}
