/*
 * Ties an exam manager to its list of protocols, each with an expert and marks.
 */
using LanreNex.Models.Entities;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IExamExtension
    {
        IExamManager ExamGiaManager { get; set; }
        IList<IProtocolExtension> Protocols { get; set; }
    }
}
