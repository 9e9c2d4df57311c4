/*
 * Protobuf-serializable pairing of a KIM number with a variant code, plus a list of Blank entries
 * that starts empty rather than null.
 */
using System;
using System.Collections.Generic;

using ProtoBuf;
using ZenneTra.eKim;

namespace ZenneTra.Rsa
{
    [Serializable]
    [ProtoContract]
    public class KimToVariant:IKimToVariant
    {
        [ProtoMember(1)]
        public string KimNo { get; set; }

        [ProtoMember(2)]
        public int VariantCode { get; set; }

        [ProtoMember(3)]
        public List<Blank> Blanks { get; set; }

        public KimToVariant() => (KimNo, VariantCode,Blanks) = (string.Empty, 0, new List<Blank>());

    }
}
