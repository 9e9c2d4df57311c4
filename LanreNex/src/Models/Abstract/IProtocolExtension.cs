/*
 * Joins an expert and a protocol with a list of marks.
 */
using LanreNex.Models.Entities;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IProtocolExtension
    {
        IExpert ExpertGia { get; set; }
        IProtocol ProtocolGia { get; set; }
        List<IExpertMark> Marks { get; set; }
    }
}
