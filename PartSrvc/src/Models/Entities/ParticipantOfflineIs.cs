/*
 * Participant record that extends ParticipantOffline and can be serialized with protobuf-net. It
 * adds names, class, identity document, subject and variant, marks, expert surname, sheet id,
 * audio length and participant code.
 */
namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Members are written and read by their ProtoMember numbers, not by their names. Each number
    /// must stay unique within the class and must never be given to another member, or earlier data
    /// will load into the wrong member.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ParticipantOfflineIs : ParticipantOffline
    {
        [ProtoBuf.ProtoMember(1)]
        public string Surname { get; set; }
        [ProtoBuf.ProtoMember(2)]
        public string Name { get; set; }
        [ProtoBuf.ProtoMember(3)]
        public string Secondname { get; set; }
        [ProtoBuf.ProtoMember(4)]
        public string Class { get; set; }
        [ProtoBuf.ProtoMember(5)]
        public int SubjectCode { get; set; }
        [ProtoBuf.ProtoMember(6)]
        public bool HasnotFinished { get; set; }
        [ProtoBuf.ProtoMember(7)]
        public string DocumentSeries { get; set; }
        [ProtoBuf.ProtoMember(8)]
        public string DocumentNumber { get; set; }
        [ProtoBuf.ProtoMember(9)]
        public bool Sex { get; set; }
        [ProtoBuf.ProtoMember(10)]
        public int VariantCode { get; set; }
        /// <summary>
        /// Cval is a public field, not a property. protobuf-net still serializes it under tag 11.
        /// </summary>
        [ProtoBuf.ProtoMember(11)]
        public string[] Cval;
        [ProtoBuf.ProtoMember(12)]
        public string FinalMark { get; set; }
        [ProtoBuf.ProtoMember(13)]
        public string CheckMark { get; set; }
        [ProtoBuf.ProtoMember(14)]
        public string ExpertSurname { get; set; }
        [ProtoBuf.ProtoMember(15)]
        public System.Guid SheetId { get; set; }
        [ProtoBuf.ProtoMember(16)]
        public System.TimeSpan AudioDataLength { get; set; }
        [ProtoBuf.ProtoMember(17)]
        public string ParticipantCode { get; set; }
        [ProtoBuf.ProtoMember(18)]
        public string Reserve { get; set; }
    }
}
