/*
 * Describes one protocol row: id, row number, identifier, KimNumber as a string, variant, its
 * Task, and IsThird and Annulled flags. It also holds marks and expert-mark pairs; MarkID is
 * nullable.
 */
using LanreNex.Models.Entities;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IProtocolString
    {
        int Id { get; set; }
        int RowNumber { get; set; }
        string Identifier { get; set; }
        string KimNumber { get; set; }
        int VariantNumber { get; set; }
        bool IsThird { get; set; }
        Task ProtocolStringTask { get; set; }
        bool Annulled { get; set; }
        List<ExpertMark> ExpertMarks { get; set; }
        int? MarkID { get; set; }
        List<ExpertAndMarks> ExpertsAndMarks { get; set; }
    }
}
