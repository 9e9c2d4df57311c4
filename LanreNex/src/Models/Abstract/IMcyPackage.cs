/*
 * Describes a package: a loaded flag, its Guid, exam id, test type, region, subject, date,
 * station, auditorium, package name, check point, option, KimNumbersPool, and its XmlTask list.
 * FileAddMode is the only nullable value, so code reading it must handle its absence.
 */
using PartSrvc.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IMcyPackage
    {
        bool PackLoaded { get; set; }
        Guid PackId { get; set; }
        int TestTypeCode { get; set; }
        int ExamGlobalID { get; set; }
        int RegionCode { get; set; }
        string RegionName { get; set; }
        int SubjectCode { get; set; }
        string SubjectName { get; set; }
        string ExamDate { get; set; }
        string StationCode { get; set; }
        string AuditoriumName { get; set; }
        string PackageName { get; set; }
        int CheckPoint { get; set; }
        int? FileAddMode { get; set; }
        int Option { get; set; }
        int KimNumbersPool { get; set; }
        List<XmlTask> Tasks { get; set; }
    }
}
