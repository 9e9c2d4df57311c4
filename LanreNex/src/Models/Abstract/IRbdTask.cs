/*
 * Describes a station exam task: ids, barcode, type, file format, variant, an optional Guid lock,
 * and state flags kept as ints. ExpertiseCount, NeedThird, SendThird, MaskThird, Checked and
 * Exported share names with the rbd_StationExamTasks columns that AnnulmentString resets.
 * Expertise and ThirdExpertise hold rows as int arrays, and Error carries a MessagePack.
 */
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IRbdTask
    {
        int Id { get; set; }
        string TaskID { get; set; }
        string Identifier { get; set; }
        string BarcodeAB { get; set; }
        int TaskType { get; set; }
        string FileFormat { get; set; }
        int VariantCode { get; set; }
        Guid? Lock { get; set; }
        int ExpertiseCount { get; set; }
        int IsEmpty { get; set; }
        int UseBlankC { get; set; }
        int NeedThird { get; set; }
        int SendThird { get; set; }
        int? MaskThird { get; set; }
        int Checked { get; set; }
        int Exported { get; set; }
        List<int[]> Expertise { get; set; }
        List<int[]> ThirdExpertise { get; set; }
        List<ShortAnswer> ShortAnswers { get; set; }
        MessagePack Error { get; set; }
    }
}
