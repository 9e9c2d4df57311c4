/*
 * Describes one expert protocol for protobuf-net. It holds flags, expert and protocol ids, begin
 * and end times, rows and criteria, type, condition, a remote flag and a property string.
 * ProtocolEvent holds flags and texts for a general event and a desktop event. The constructor
 * creates an empty row list and an empty ProtocolEvent, while Criteria stays null.
 */
using LanreNex.Models.Abstract;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    [ProtoContract]
    public class Protocol: IProtocol
    {
        public Protocol()
        {
            ProtocolStrings = new List<ProtocolString>();
            ProtocolEvent = new ProtocolEvent();
        }

        [ProtoMember(1)]
        public bool Exported { get; set; }
        [ProtoMember(2)]
        public int ExpertID { get; set; }
        [ProtoMember(3)]
        public int ProtocolID { get; set; }
        [ProtoMember(4)]
        public bool IsAnnulled { get; set; }
        [ProtoMember(5)]
        public DateTime TRBeginTime { get; set; }
        [ProtoMember(6)]
        public DateTime TREndTime { get; set; }
        [ProtoMember(7)]
        public IList<ProtocolString> ProtocolStrings { get; set; }
        [ProtoMember(8)]
        public IList<Criterion> Criteria { get; set; }
        /// <summary>
        /// DefineTechnology.GetProtocolType maps 2 to Oral and every other value to Classic.
        /// </summary>
        [ProtoMember(9)]
        public int ProtocolType { get; set; }
        [ProtoMember(10)]
        public int Condition { get; set; }
        [ProtoMember(11)]
        public bool DeleteType { get; set; }
        [ProtoMember(12)]
        public bool ThirdCheck { get; set; }
        [ProtoMember(13)]
        public bool Remote { get; set; }
        [ProtoMember(14)]
        public string Property { get; set; }
        /// <summary>
        /// User, ComputerName and ProtocolEvent have no ProtoMember tag, so protobuf-net does not
        /// write them.
        /// </summary>
        public string User
        {
            get;
            set;
        }
        public string ComputerName
        {
            get;
            set;
        }

        public ProtocolEvent ProtocolEvent { get; set; }
    }

    public class ProtocolEvent
    {
        public bool Event { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }

        public bool DesktopEvent { get; set; }
        public bool DesktopImported { get; set; }
        public string DesktopDescription { get; set; }
    }
}
