/*
 * Protobuf-net contract for an expert account. It holds a Guid and numeric id, three name parts,
 * identity document series and number, login and password, an integer enabled flag, and whether
 * the expert takes part in third checks. Tags 1–11 are the serialized field numbers and must stay
 * unchanged for stored data to read back.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;
using System;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class Expert : IExpert
    {
        [ProtoMember(1)]
        public Guid GUID { get; set; }
        [ProtoMember(2)]
        public int ExpertTRID { get; set; }
        [ProtoMember(3)]
        public string Name { get; set; }
        [ProtoMember(4)]
        public string Secondname { get; set; }
        [ProtoMember(5)]
        public string Surname { get; set; }
        [ProtoMember(6)]
        public string DocumentSeries { get; set; }
        [ProtoMember(7)]
        public string DocumentNumber { get; set; }
        [ProtoMember(8)]
        public string Login { get; set; }
        [ProtoMember(9)]
        public string Password { get; set; }
        [ProtoMember(10)]
        public int EnableUser { get; set; }
        [ProtoMember(11)]
        public bool ThirdCheck { get; set; }
    }
}
