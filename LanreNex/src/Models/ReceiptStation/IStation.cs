/*
 * Declares a station: a Guid id plus numeric code, name, planned volume and file count, and the
 * list of ITask items it holds.
 */
using LanreNex.Models.Abstract;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.ReceiptStation
{
    public interface IStation
    {
        Guid StationID { get; set; }
        int StationCode { get; set; }
        string StationName { get; set; }
        int PlannedVolume { get; set; }
        int FilesCount { get; set; }
        IList<ITask> Tasks { get; set; }
    }
}
