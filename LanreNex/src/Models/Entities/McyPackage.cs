/*
 * Holds a package's details and its per-kit tasks as plain settable properties with no logic of
 * its own. fMain reads the region, subject, station and task list from it to fill its header and
 * rows.
 */
using LanreNex.Models.Abstract;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    /// <summary>
    /// A station's answer package (data/McyPackage.xml): its details and one task per exam kit.
    /// </summary>
    public class McyPackage : IMcyPackage
    {
        public bool PackLoaded { get; set; }
        public Guid PackId { get; set; }
        public int TestTypeCode { get; set; }
        public int ExamGlobalID { get; set; }
        public int RegionCode { get; set; }
        public string RegionName { get; set; }
        public int SubjectCode { get; set; }
        public string SubjectName { get; set; }
        public string ExamDate { get; set; }
        public string StationCode { get; set; }
        public string AuditoriumName { get; set; }
        public string PackageName { get; set; }
        public int CheckPoint { get; set; }
        /// <summary>
        /// Unlike the other numbers, FileAddMode can be absent and then stays null.
        /// </summary>
        public int? FileAddMode { get; set; }
        public int Option { get; set; }
        public int KimNumbersPool { get; set; }
        /// <summary>
        /// Tasks starts as an empty list, so a new package has zero kits and not a null list.
        /// </summary>
        public List<PartSrvc.Models.Entities.XmlTask> Tasks { get; set; } = new List<PartSrvc.Models.Entities.XmlTask>();
    }
}
