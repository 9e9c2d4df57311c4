/*
 * Encrypts an electronic KIM with a fresh symmetric key, wraps that key with RSA, and keeps the
 * result with subject, date, region and KIM-to-variant bindings in a protobuf-serializable KimAES
 * container. EKimAES.Encript gathers bindings for each variant from an
 * IVariableEncriptionInformation source, generates an AesKey through AesHelper, RSA-encrypts the
 * serialized key, AES-encrypts the serialized eKim, and stores a SHA1-based CRC last. Decrypt runs
 * the same chain backwards: it checks the CRC, RSA-decrypts the AES key with privateKey, then
 * decrypts and deserializes the payload. Save and Load write and read only kimAes, so the RSA keys
 * in privateKey and publicKey are not part of that file. Every operation reports problems as a
 * list of messages, and an empty list means success.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace ZenneTra.Aes
{
    /// <summary>
    /// Applies one AesKey with any SymmetricAlgorithm; the non-generic Encrypt and Decrypt use
    /// AesManaged. The constructor leaves key and iV null, so GenerateKey must run or AesKey must
    /// be assigned before any encryption.
    /// </summary>
    public class AesHelper
    {
        public byte[] Encrypt(byte[] value)
        {
            return Encrypt<AesManaged>(value);
        }

        public byte[] Decrypt(byte[] value)
        {
            return Decrypt<AesManaged>(value);
        }

        public AesKey AesKey { get; set; }

        public AesHelper()
        {
            AesKey = new AesKey();
        }

        public void GenerateKey()
        {
            AesKey.GenerateKey();
        }

        /// <summary>
        /// Streams the plaintext through an encrypting CryptoStream into memory. With AesManaged's
        /// default PKCS7 padding the output is rounded up to whole 16-byte blocks, so 20 input
        /// bytes give 32 output bytes, and 16 give 32.
        /// </summary>
        public byte[] Encrypt<T>(byte[] data) where T : SymmetricAlgorithm, new()
        {
            using (T cryptoProvider = new T())
            using (var ms = new MemoryStream())
            using (var cs = new CryptoStream(ms, cryptoProvider.CreateEncryptor(AesKey.key, AesKey.iV), CryptoStreamMode.Write))
            {
                cs.Write(data, 0, data.Length);
                // Writes the last padded block; without this call ms.ToArray() would miss the
                // final block and the data could not be decrypted.
                cs.FlushFinalBlock();
                return ms.ToArray();
            }
        }

        /// <summary>
        /// Needs the same key and IV that were used to encrypt. A mismatched key usually surfaces
        /// as a CryptographicException when the padding is checked at the end of the stream.
        /// </summary>
        public byte[] Decrypt<T>(byte[] data) where T : SymmetricAlgorithm, new()
        {
            byte[] decryptedData;

            using (T cryptoProvider = new T())
            using (MemoryStream ms = new MemoryStream(data))
            using (CryptoStream cs = new CryptoStream(ms, cryptoProvider.CreateDecryptor(AesKey.key, AesKey.iV), CryptoStreamMode.Read))
            using (MemoryStream plain = new MemoryStream())
            {
                // CopyTo reads until the end of the ciphertext, so the whole input is decrypted
                // and the padding is stripped before ToArray.
                cs.CopyTo(plain);
                decryptedData = plain.ToArray();
            }

            return decryptedData;
        }
    }

    /// <summary>
    /// для хранения симметричного ключа
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class AesKey
    {
        /// <summary>
        /// The protobuf tag numbers 1 and 2 fix the stored layout, so changing them makes
        /// previously serialized keys unreadable.
        /// </summary>
        [ProtoMember(1)]
        public byte[] iV; // Инициализирующий вектор
        [ProtoMember(2)]
        public byte[] key; // Ключ
        public AesKey() { }
        /// <summary>
        /// Takes a random IV and key from a new AesManaged instance at its default sizes, which are
        /// a 128-bit IV and a 256-bit key.
        /// </summary>
        public void GenerateKey()
        {
            using (var aesManaged = new AesManaged())
            {
                aesManaged.GenerateIV();
                aesManaged.GenerateKey();
                iV = aesManaged.IV;
                key = aesManaged.Key;
            }
        }
    }

    /// <summary>
    /// Класс отвечающий за шифрацию и сериализацию электронных КИМ
    /// </summary>
    [ProtoContract]
    public class EKimAES
    {
        /// <summary>
        /// свойство отвечает за зашифрированные сключи
        /// </summary>
        [ProtoMember(1)]
        public KimAES kimAes { get; set; }

        /// <summary>
        /// Encript fills this from a new RsaHelper, and Decrypt needs it to unwrap kimAes.AesKey.
        /// </summary>
        [ProtoMember(2)]
        public byte[] privateKey { get; set; }

        [ProtoMember(3)]
        public byte[] publicKey { get; set; }

        public EKimAES()
        {
            kimAes = new KimAES();
        }

        public EKimAES(KimAES variant)
        {
            kimAes = variant;
        }

        /// <summary>
        /// kimAes stays null here, so Load must fill it before Decrypt is called on this instance.
        /// </summary>
        public EKimAES(byte[] key)
        {
            privateKey = key;
        }

        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public override string ToString()
        {
            string s = string.Empty;

            return s;
        }

        /// <summary>
        /// сохранение ЭКИм в файл.
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<string> Save(string path)
        {
            // Creates or overwrites the file with the protobuf bytes of kimAes. Any exception is
            // returned as its message instead of being thrown.
            var res = new List<string>();
            try
            {
                using (FileStream f = File.Create(path))
                {
                    var data = ProtoBufSerializeHelper.Serialize(kimAes); ;
                    f.Write(data, 0, data.Length);
                    f.Flush();
                    f.Close();
                }
            }
            catch (Exception ex)
            {
                res.Add(ex.Message);
                return res;
            }
            return res;
        }

        /// <summary>
        /// загрузка файла электронного кима
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public List<string> Load(string path)
        {
            var res = new List<string>();
            try
            {
                // A missing file or a zero-length file is reported without touching kimAes.
                if (!File.Exists(path)) res.Add($"Файл {path} не найден");
                else
                {
                    using (FileStream f = File.OpenRead(path))
                    {
                        if (f.Length == 0)
                            res.Add($"Ошибка чтения файа {path}: файл нулевой длины.");
                        else
                        {
                            // The buffer is sized to the whole file and filled by a single Read
                            // before deserializing.
                            byte[] b = new byte[f.Length];
                            f.Read(b, 0, b.Length);
                            kimAes = ProtoBufSerializeHelper.Deserialize<KimAES>(b);
                            // kimAes has already been replaced by the deserialized object at this
                            // point; a container with no bindings is still reported as a wrong
                            // format.
                            if ((kimAes.KimToVariant == null) || (kimAes.KimToVariant.Count == 0)) res.Add($"Ошибка чтения файла {path}: Не верный формат электронного КИМ");
                            f.Flush();
                        }
                        f.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                res.Add(ex.Message);
            }
            return res;
        }

        /// <summary>
        /// метод отвечает за шифрацию eKim
        /// </summary>
        /// <param name="eKim"></param>
        /// <param name="csv"></param>
        /// <param name="region"></param>
        /// <param name="subject"></param>
        /// <returns></returns>
        public List<string> Encript(ZenneTra.eKim.Interfaces.IeKim eKim, IVariableEncriptionInformation csv, int region, string subject)
        {
            // Collects every argument error before returning, so a caller can see all of them at
            // once; region must lie in 1..92 inclusive.
            var res = new List<string>();
            if (eKim == null) res.Add("Не верный параметр eKim");
            if (csv == null) res.Add("Не верный параметр CSV");
            if (region < 1 || region > 92) res.Add("Не верное значение параметра region, значение должно быть в деапазоне от 1 до 92");

            if (res.Count > 0) return res;

            var kimToVariant = new List<Rsa.KimToVariant>();

            // Bindings for every variant code of the eKim in the given region are concatenated. An
            // empty Variant list yields no bindings and ends in the "no variants" message below.
            foreach (var v in eKim.Variant.Select(r => r.VariantCode))
            {
                kimToVariant.AddRange(csv.GetKimToVariant(v, region));
            }

            // When there are no bindings, nothing is encrypted and kimAes keeps its previous
            // value.
            if (kimToVariant.Count > 0)
            {
                // Exam date and subject come from the first variant only, and the bindings are
                // stored sorted by KimNo.
                kimAes = new KimAES()
                {
                    ExamDate = eKim.Variant.FirstOrDefault().ExamDate,
                    SubjectCode = eKim.Variant.FirstOrDefault().SubjectCode,
                    SubjectName = subject,
                    KimToVariant = kimToVariant.OrderBy(r=>r.KimNo).ToList(),
                    Region = region
                };
                // A new AES key and a new RSA key pair are made on each call, so the private key
                // for this container exists only in this object's privateKey.
                AesHelper aes = new AesHelper();
                aes.GenerateKey();

                Rsa.RsaHelper rsa = new Rsa.RsaHelper();
                privateKey = rsa.PrivateKey;
                publicKey = rsa.PublicKey;
                // The CRC is computed last, after every other field of kimAes has been assigned.
                kimAes.AesKey = rsa.Encript(BinarySerializeHelper.Serialize(aes.AesKey));//aes ключ зашифрованный rsa
                kimAes.aesEncriptedData = aes.Encrypt(BinarySerializeHelper.Serialize(eKim));
                kimAes.CRC = new Sha1.SHA1Helper().ComputeSHA1Checksum(kimAes);
            }
            else
            {
                res.Add("Нет вариантов для КИМ");
            }
            return res;
        }

        /// <summary>
        /// метод расшифровывающий eKim
        /// </summary>
        /// <param name="kim"></param>
        /// <returns></returns>
        public List<string> Decrypt(ref ZenneTra.eKim.EKim kim)
        {
            // kim is replaced on success, yet a null argument is rejected, so callers must pass a
            // non-null instance.
            if (kim == null) return new List<string> { "Не верный параметр" };

            //проверка контрольной суммы
            Sha1.SHA1Helper crcTest = new Sha1.SHA1Helper();

            // The checksum is verified before any decryption; a mismatch returns an error and
            // leaves kim unchanged.
            if (crcTest.CheckCRC(this.kimAes))
            {
                try
                {
                    // Any failure while unwrapping the key or decrypting the payload returns the
                    // exception message and leaves kim unchanged.
                    Rsa.RsaHelper rsa = new Rsa.RsaHelper() { PrivateKey = privateKey };
                    AesHelper aes = new AesHelper() { AesKey = BinarySerializeHelper.Deserialize<AesKey>(rsa.Decript(this.kimAes.AesKey)) };
                    kim = BinarySerializeHelper.Deserialize<ZenneTra.eKim.EKim>(aes.Decrypt(this.kimAes.aesEncriptedData));
                }
                catch (Exception ex)
                {
                    return new List<string> { ex.Message };
                }
            }
            else
                return new List<string> { "Не верная контрольная сумма." };
            return new List<string>();
        }
    }

    /// <summary>
    /// Container written by EKimAES.Save. Protobuf tags 1 to 8 define the file layout, and AesKey
    /// holds RSA-encrypted bytes, not a raw key.
    /// </summary>
    [Serializable]
    [ProtoContract]
    public class KimAES : IVariantAES
    {
        [ProtoMember(1)]
        public int SubjectCode { get; set; }
        [ProtoMember(2)]
        public string SubjectName { get; set; }
        [ProtoMember(3)]
        public List<Rsa.KimToVariant> KimToVariant { get; set; }
        [ProtoMember(4)]
        public DateTime ExamDate { get; set; }
        [ProtoMember(5)]
        public int Region { get; set; }
        [ProtoMember(6)]
        public byte[] AesKey { get; set; }
        [ProtoMember(7)]
        public byte[] aesEncriptedData { get; set; }
        [ProtoMember(8)]
        public string CRC { get; set; }

        /// <summary>
        /// ExamDate defaults to the current time and CRC to an empty string; SubjectName and
        /// aesEncriptedData stay null until Encript fills them.
        /// </summary>
        public KimAES()
        {
            SubjectCode = 0;
            KimToVariant = null;
            ExamDate = DateTime.Now;
            Region = 0;
            AesKey = null;
            CRC = string.Empty;
        }
    }
}
