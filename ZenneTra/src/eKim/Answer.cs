/*
 * Protobuf answer entry for the electronic KIM, carrying its audio as bytes rather than a file
 * name and its duration as a whole number. All numbers default to zero.
 */
using System;

using ProtoBuf;

namespace ZenneTra.eKim
{
    [Serializable]
    [ProtoContract]
    public class Answer : Interfaces.IAnswer
    {
        [ProtoMember(1)]
        public int Number { get; set; }

        [ProtoMember(2)]
        public int PDFPageNumber { get; set; }

        [ProtoMember(3)]
        public byte[] AudioFile { get; set; }

        [ProtoMember(4)]
        public int Duration { get; set; }

        public Answer()
        {
            Number = 0;
            PDFPageNumber = 0;
            Duration = 0;
        }
    }
}
