/*
 * Two page-style batch containers, each with current and total sheet counters. One holds XmlTask
 * items and the other holds ParticipantOfflineKoge records.
 */
using PartSrvc.Models.Entities;
using System.Collections.Generic;

namespace ExportToVALNOREN_DALLELIN.Models.Entities
{
    public class TaskBatchXml
    {
        /// <summary>
        /// Starts the list empty rather than null, so callers can add to it at once.
        /// </summary>
        public TaskBatchXml()
        {
            Tasks = new List<XmlTask>();
        }
        public int SheetCurrent { get; set; }

        public int SheetAll { get; set; }

        public List<XmlTask> Tasks { get; set; }
    }

    public class TaskBatchDataPack
    {
        public TaskBatchDataPack()
        {
            Participants = new List<ParticipantOfflineKoge>();
        }
        public int SheetCurrent { get; set; }

        public int SheetAll { get; set; }

        public List<ParticipantOfflineKoge> Participants { get; set; }
    }
}
