/*
 * Lists the fields of an encrypted KIM container: subject, exam date, region, KIM-to-variant
 * bindings, the RSA-wrapped AES key, the encrypted payload and its checksum. KimAES implements it.
 */
using System;
using System.Collections.Generic;

namespace ZenneTra.Aes
{
    public interface IVariantAES
    {
        int SubjectCode { get; set; }
        string SubjectName { get; set; }
        List<Rsa.KimToVariant> KimToVariant { get; set; }
        DateTime ExamDate { get; set; }
        int Region { get; set; }
        byte[] AesKey { get; set; }
        byte[] aesEncriptedData { get; set; }
        string CRC { get; set; }
    }
}
