/*
 * Contracts for the RSA-based form of an encrypted KIM: the operations of its container, a binding
 * of one variant code to one KIM number, and the container's metadata with a single encrypted
 * payload and checksum.
 */
using System;
using System.Collections.Generic;
using ZenneTra.eKim;
using ZenneTra.Csv;

namespace ZenneTra.Rsa
{
    /// <summary>
    /// Интерфейс определяет доступные функции для реализации в классе.
    /// </summary>
    public interface IeKimRSA
    {
        KimRSA kimRsa { get; set; }
        List<string> Save(string path);

        List<string> Load(string path);

        List<string> Encript( ZenneTra.eKim.Interfaces.IeKim eKim, CsvList csv, int region);

        List<string> Decript(ref ZenneTra.eKim.EKim kim);
    }

    public interface IKimToVariant
    {
        /// <summary>
        /// KimNo is kept as text, copied as-is from the CSV column, and EKimAES sorts bindings by
        /// it.
        /// </summary>
        int VariantCode { get; set; }
        string KimNo { get; set; }
    }

    public interface IVariantRSA
    {
        int SubjectCode { get; set; }
        List<KimToVariant> KimToVariant { get; set; }
        DateTime ExamDate { get; set; }
        int Region { get; set; }
        byte[] encriptedData { get; set; }
        string CRC { get; set; }
    }
}
