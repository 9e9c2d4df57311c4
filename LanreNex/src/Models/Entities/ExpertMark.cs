/*
 * One expert mark at a row and column, serialized by protobuf member numbers rather than by names.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class ExpertMark : IExpertMark
    {
        [ProtoMember(1)]
        public int ColumnNumber { get; set; }
        [ProtoMember(2)]
        public int RowNumber { get; set; }
        [ProtoMember(3)]
        public string Mark { get; set; }
    }
}
