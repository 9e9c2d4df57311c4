/*
 * Describes one desktop expertise by creation time, its Exam and its list of experts.
 */
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IDesktopExpertise
    {
        DateTime CreateDateTime { get; set; }
        Exam ExamGia { get; set; }
        IList<Expert> Experts { get; set; }
    }
}
