/*
 * Protobuf variant of an electronic KIM: codes, an exam date, tasks and the variant PDF embedded
 * as bytes. The constructor sets the date to now and Tasks to an empty list, but leaves PdfFile
 * null.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;

namespace ZenneTra.eKim
{
    [Serializable]
    [ProtoContract]
    public class Variant : Interfaces.IVariant
    {
        [ProtoMember(1)]
        public int SubjectCode { get; set; }

        [ProtoMember(2)]
        public int VariantCode { get; set; }

        [ProtoMember(3)]
        public DateTime ExamDate { get; set; }

        [ProtoMember(4)]
        public List<Task> Tasks { get; set; }

        [ProtoMember(5)]
        public byte[] PdfFile { get; set; }

        public Variant() => (SubjectCode, VariantCode, ExamDate, Tasks) = (0, 0, DateTime.Now, new List<Task>());

    }

}
