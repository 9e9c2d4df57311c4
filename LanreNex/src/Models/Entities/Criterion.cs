/*
 * Holds the top and bottom values of one criterion column for a subject and test type, as a
 * protobuf contract whose numbered members identify each field in stored data.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class Criterion : ICriterion
    {
        [ProtoMember(1)]
        public int TestTypeCode { get; set; }
        [ProtoMember(2)]
        public int PrimarySubjectCodeId { get; set; }
        [ProtoMember(3)]
        public int ColumnNumber { get; set; }
        [ProtoMember(4)]
        public string Value1Top { get; set; }
        [ProtoMember(5)]
        public string Value2Bottom { get; set; }
    }
}
