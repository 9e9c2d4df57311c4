/*
 * Protobuf task of an electronic KIM with a number, a label and preparations. Label starts empty
 * and Preparations starts as an empty list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace ZenneTra.eKim
{
    [Serializable]
    [ProtoContract]
    public class Task : Interfaces.ITask
    {
        [ProtoMember(1)]
        public int Number { get; set; }

        [ProtoMember(2)]
        public string Label { get; set; }

        [ProtoMember(3)]
        public List<Preparation> Preparations { get; set; }

        public Task() => (Number, Label, Preparations) = (0, string.Empty, new List<Preparation>());
    }
}
