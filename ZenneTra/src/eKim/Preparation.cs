/*
 * Protobuf preparation step of an electronic KIM task: a number, a PDF page, audio content as
 * bytes, an integer duration and the answers that follow it. Answers starts as an empty list, and
 * the numbers start at zero.
 */
using System;
using System.Collections.Generic;

using ZenneTra.Kim;

using ProtoBuf;

namespace ZenneTra.eKim
{
    [Serializable]
    [ProtoContract]
    public class Preparation : Interfaces.IPreparation
    {
        [ProtoMember(1)]
        public int Number { get; set; }
        [ProtoMember(2)]
        public int PDFPageNumber { get; set; }

        [ProtoMember(3)]
        public byte[] AudioFile { get; set; }

        [ProtoMember(4)]
        public int Duration { get; set; }

        [ProtoMember(5)]
        public List<Answer> Answers { get; set; }

        public Preparation()
        {
            Number = 0;
            PDFPageNumber = 0;
            Duration = 0;
            Answers = new List<Answer>();
        }
    }
}
