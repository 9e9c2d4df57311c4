/*
 * Joins an expert, a protocol and a list of that expert's marks, each exposed through its
 * interface. The constructor fills all three with new, empty instances.
 */
using LanreNex.Models.Abstract;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    public class ProtocolExtension : IProtocolExtension
    {
        public ProtocolExtension(int subjectCode)
        {
            ExpertGia = new Expert();
            ProtocolGia = new Protocol();
            Marks = new List<IExpertMark>();
        }

        public IExpert ExpertGia { get; set; }
        public IProtocol ProtocolGia { get; set; }
        public List<IExpertMark> Marks { get; set; }
    }
}
