/*
 * Bundles an exam and one protocol with a creation timestamp for protobuf serialization. The
 * constructor stamps the local DateTime.Now and creates an empty Protocol and Exam, so neither
 * starts out null.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;
using System;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class ProtocolBatch: IProtocolBatch
    {
        [ProtoMember(1)]
        public DateTime CreateDateTime { get; set; }
        [ProtoMember(2)]
        public Exam ExamGia { get; set; }
        [ProtoMember(3)]
        public Protocol Protocol { get; set; }


        public ProtocolBatch()
        {
            CreateDateTime = DateTime.Now;
            Protocol = new Protocol();
            ExamGia = new Exam();
        }
    }
}
