/*
 * Describes one protobuf-serialized row of a protocol: row number, identifier, KIM number as text,
 * variant, third-check flag, attached Task, annulled flag, and marks. The marks are held both as
 * ExpertMark entries and as ExpertAndMarks pairs of an expert's full name with an integer mark
 * array.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class ProtocolString : IProtocolString
    {
        /// <summary>
        /// Only the Task is created here. ExpertMarks and ExpertsAndMarks stay null until they are
        /// assigned.
        /// </summary>
        public ProtocolString()
        {
            ProtocolStringTask = new Task();
            MarkID = null;
        }

        /// <summary>
        /// Id and MarkID carry no ProtoMember tag, so they are not serialized.
        /// </summary>
        public int Id { get; set; }
        [ProtoMember(1)]
        public int RowNumber { get; set; }
        [ProtoMember(2)]
        public string Identifier { get; set; }
        [ProtoMember(3)]
        public string KimNumber { get; set; }
        [ProtoMember(4)]
        public int VariantNumber { get; set; }
        [ProtoMember(5)]
        public bool IsThird { get; set; }
        [ProtoMember(6)]
        public Task ProtocolStringTask { get; set; }
        [ProtoMember(7)]
        public bool Annulled { get; set; }
        [ProtoMember(8)]
        public List<ExpertMark> ExpertMarks { get; set; }
        [ProtoMember(9)]
        public List<ExpertAndMarks> ExpertsAndMarks { get; set; }
        public int? MarkID { get; set; }
    }

    [ProtoContract]
    public class ExpertAndMarks
    {
        [ProtoMember(1)]
        public string ExpertFIO { get; set; }
        [ProtoMember(2)]
        public int[] Marks { get; set; }
    }
}
