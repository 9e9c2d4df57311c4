/*
 * Protobuf contract for the encrypted package: subject, region and exam date in the clear, the
 * KIM-number-to-variant mapping, the ciphertext from RsaHelper.Encript and a checksum string. The
 * constructor leaves KimToVariant and encriptedData null.
 */
using System;
using System.Collections.Generic;

using ZenneTra.Kim;

using ProtoBuf;

namespace ZenneTra.Rsa
{
    [Serializable]
    [ProtoContract]
    public class KimRSA : IVariantRSA
    {
        [ProtoMember(1)]
        public int SubjectCode { get; set; }

        [ProtoMember(2)]
        public List<KimToVariant> KimToVariant { get; set; }

        [ProtoMember(3)]
        public DateTime ExamDate { get; set; }

        [ProtoMember(4)]
        public int Region { get; set; }

        [ProtoMember(5)]
        public byte[] encriptedData { get; set; }

        [ProtoMember(6)]
        public string CRC { get; set; }

        public KimRSA() => (SubjectCode, KimToVariant, ExamDate, Region, CRC) = (0, null, DateTime.Now, 0, string.Empty);
    }
}
