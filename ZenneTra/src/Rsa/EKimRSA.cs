/*
 * Wraps an electronic KIM in a KimRSA package encrypted with a freshly generated RSA key pair, and
 * reads it back. Encript builds the package from the eKim variants and the CSV records for one
 * region, encrypts the binary-serialized eKim, and seals the package with a SHA1 checksum. Decript
 * checks that checksum and then decrypts with PrivateKey. Save and Load move only kimRsa to and
 * from a protobuf file, so the key pair held on this object must be kept separately for Decript to
 * work after a reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using ZenneTra.eKim;
using ZenneTra.eKim.Interfaces;
using ZenneTra.Csv;

using ProtoBuf;
using ZenneTra.Sha1;

namespace ZenneTra.Rsa
{
    [ProtoContract]
    public class EKimRSA : IeKimRSA, IDisposable
    {
        [ProtoMember(1)]
        public KimRSA kimRsa { get; set; }

        [ProtoMember(2)]
        public byte[] PublicKey { get; private set; }

        [ProtoMember(3)]
        public byte[] PrivateKey { get; set; }

        public EKimRSA()
        {
            kimRsa=new KimRSA();
        }

        public EKimRSA(KimRSA variant)
        {
            kimRsa=variant;
        }

        /// <summary>
        /// Hides object.ToString only when called through an EKimRSA reference, and always returns
        /// an empty string.
        /// </summary>
        public new string ToString()
        {
            string retVal = string.Empty;
            return retVal;
        }

        public List<string> Save(string path)
        {
            var retVal = new List<string>();
            try
            {
                using (var fs = File.Create(path))
                {
                    // Only kimRsa is written; PublicKey and PrivateKey are not part of the file.
                    byte[] data = ProtoBufSerializeHelper.Serialize(kimRsa);
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception ex) 
            {
                retVal.Add(ex.Message);
                return retVal;
            }
            return retVal;
        }

        public List<string> Load(string path)
        {
            var retVal = new List<string>();
            try
            {
                if (!File.Exists(path))
                { retVal.Add($"Файл {path} не найден"); }
                else
                {
                    using (var fs = File.OpenRead(path))
                    {
                        if (fs.Length == 0)
                        {
                            retVal.Add($"Ошибка чтения файа {path}: файл нулевой длины.");
                        }
                        else
                        {
                            byte[] data = new byte[fs.Length];
                            fs.Read(data, 0, data.Length);
                            // kimRsa is replaced only when the file is non-empty and readable.
                            kimRsa = ProtoBufSerializeHelper.Deserialize<KimRSA>(data);
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
            } catch (Exception ex)
            {
                retVal.Add(ex.Message);
            }
            return retVal;
        }

        public List<String> Encript(IeKim eKim, Csv.CsvList csv, int region)
        {
            var retVal = new List<String>();
            // Both parameters are checked before returning, so two null arguments give two
            // messages.
            if (eKim == null) retVal.Add("Не верный параметр eKim");
            if (csv == null) retVal.Add("Не верный параметр CSV");

            if (retVal.Count > 0) return retVal;

            List<KimToVariant> kimToVariant=new List<KimToVariant>();
            // Each eKim variant code pulls every CSV record with that code in the given region,
            // giving one KimNo/VariantCode pair per record. A variant with no matching record adds
            // nothing.
            foreach (int c in eKim.Variant.Select(r => r.VariantCode))
                kimToVariant.AddRange(csv.records.Where(r=> r.VariantCode==c && r.RegionCode== region).Select(r => new KimToVariant() { VariantCode=r.VariantCode, KimNo=r.KimNo}) .ToList());

            // The date and subject come from the first variant only, so eKim.Variant must hold at
            // least one entry.
            kimRsa = new KimRSA
            {
                ExamDate = eKim.Variant.FirstOrDefault().ExamDate,
                SubjectCode = eKim.Variant.FirstOrDefault().SubjectCode,
                KimToVariant = kimToVariant,
                Region = region
            };

            // Each new RsaHelper holds a new 2048-bit key, so every call replaces both keys and
            // only this call's PrivateKey can decrypt the result.
            var rsa=new RsaHelper();
            this.PrivateKey=rsa.PrivateKey;
            this.PublicKey=rsa.PublicKey;

            kimRsa.encriptedData = rsa.Encript(BinarySerializeHelper.Serialize(eKim));
            // Computed last so that the checksum covers encriptedData as well as the header
            // fields.
            kimRsa.CRC = (new SHA1Helper()).ComputeSHA1Checksum(kimRsa);
            return new List<string> { };
        }

        /// <summary>
        /// kim only needs to be non-null. On success it is replaced by the decrypted object, and on
        /// any failure it is left as passed.
        /// </summary>
        public List<string> Decript (ref EKim kim)
        {
            if (kim==null) return new List<string>() { "Не верный параметр" };

            SHA1Helper crcTest = new SHA1Helper();
            // The checksum is tested before decryption, so a package that fails the check is
            // rejected without using the key.
            if (crcTest.CheckCRC(kimRsa))
            {
                RsaHelper rsa = new RsaHelper();
                try
                {
                    // Importing the stored private blob replaces the key the new helper generated.
                    rsa.PrivateKey = PrivateKey;
                    kim = BinarySerializeHelper.Deserialize<EKim>(rsa.Decript(kimRsa.encriptedData));
                } catch (Exception ex)
                {
                    return new List<string>() { ex.Message };
                }
            }
            else return new List<string>() {"Не верная контрольная сумма."};
            return new List<string>() { };
        }

        public void Dispose()
        {
            
        }
    }

}
