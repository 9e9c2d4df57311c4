/*
 * Describes a protocol: expert and protocol ids, annulled, exported, delete, third-check and
 * remote flags, begin and end times, Condition and ProtocolType as ints, user and computer name,
 * and a free Property string. It also holds its strings, criteria and event.
 */
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IProtocol
    {
        int ExpertID { get; set; }
        int ProtocolID { get; set; }
        bool IsAnnulled { get; set; }
        DateTime TRBeginTime { get; set; }
        DateTime TREndTime { get; set; }
        bool Exported { get; set; }
        int Condition { get; set; }
        bool DeleteType { get; set; }
        bool ThirdCheck { get; set; }
        bool Remote { get; set; }
        string User { get; set; }
        string ComputerName { get; set; }
        int ProtocolType { get; set; }
        string Property { get; set; }
        IList<ProtocolString> ProtocolStrings { get; set; }
        IList<Criterion> Criteria { get; set; }
        ProtocolEvent ProtocolEvent { get; set; }
    }
}
