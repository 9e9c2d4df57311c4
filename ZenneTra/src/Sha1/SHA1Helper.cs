/*
 * Computes and checks a SHA-1 checksum over KimRSA and KimAES objects. The object's CRC field is
 * blanked, its KimToVariant list is sorted by KimNo, and each entry's Blanks are sorted by
 * NumInSet. The object is then serialized with BinarySerializeHelper and hashed. Sorting makes the
 * hash independent of the order in which entries were collected. The computation works on the
 * caller's object, so CheckCRC saves and restores CRC around it, and the sorted lists stay in the
 * object afterwards.
 */
using ZenneTra.Aes;
using ZenneTra.Rsa;
using System;
using System.Linq;
using System.Security.Cryptography;

namespace ZenneTra.Sha1
{
    /// <summary>
    /// Класс инструментов для работы с контроллем SHA1
    /// </summary>
    public class SHA1Helper
    {
        /// <summary>
        /// Проверка контрольной суммы кима rsa
        /// </summary>
        /// <param name="kim">объект kim</param>
        /// <returns>результат проверки</returns>
        public bool CheckCRC(KimRSA kim)
        {
            bool res = false;
            // C# evaluates arguments left to right, so kim.CRC is read before ComputeSHA1Checksum
            // blanks it. The restore afterwards is needed because the computation leaves CRC empty
            // on the same object.
            if (kim != null)
            {
                // сохранение записанной суммы
                string crc = kim.CRC;

                // сравниваем вычисленную и записанную суммы
                res = (string.Compare(kim.CRC, ComputeSHA1Checksum(kim)) == 0);

                // восстановление записанной суммы
                kim.CRC = crc;
            }
            // True only when the stored string equals the computed one exactly, including the
            // uppercase hex digits; a null kim gives false.
            return res;
        }

        /// <summary>
        /// Проверка контрольной суммы кима aes
        /// </summary>
        /// <param name="kim">объекта kim</param>
        /// <returns>результат проверки</returns>
        public bool CheckCRC(KimAES kim)
        {
            bool res = false;
            // Same procedure as the KimRSA overload: the stored CRC is read first, compared with
            // the freshly computed value, and then put back.
            if (kim != null)
            {
                // сохранение записанной суммы
                string crc = kim.CRC;

                // сравниваем вычисленную и записанную суммы
                res = (string.Compare(kim.CRC, ComputeSHA1Checksum(kim)) == 0);

                // восстановление записанной суммы
                kim.CRC = crc;
            }
            return res;
        }

        /// <summary>
        /// вычисление контрольной суммы объекта
        /// </summary>
        /// <param name="o">объект</param>
        /// <returns>контрольная сумма</returns>
        public string ComputeSHA1Checksum(Object o)
        {
            // Starts empty, so an object of any other type ends up with an empty checksum string;
            // a null o throws at GetType.
            byte[] bytes = new byte[0];


            // Dispatch is by simple type name, so a derived class with a different name matches
            // neither case and also yields an empty string.
            switch (o.GetType().Name)
            {
                case "KimRSA":
                    {
                        // The cast yields the passed object itself, so the blanking and sorting
                        // below change the caller's object.
                        KimRSA kimRSAClone = o as KimRSA;
                        // CRC is emptied before hashing so the stored checksum never feeds into
                        // its own value.
                        kimRSAClone.CRC = string.Empty;

                        if (kimRSAClone.KimToVariant != null)
                        {
                            // OrderBy is stable and its result is assigned back as a new list, so
                            // entries with equal KimNo keep their relative order.
                            kimRSAClone.KimToVariant = kimRSAClone.KimToVariant.OrderBy(r => r.KimNo).ToList();
                            foreach (KimToVariant item in kimRSAClone.KimToVariant)
                            {
                                // Blanks are sorted as well, so their order inside each entry does
                                // not change the hash either.
                                item.Blanks = item.Blanks.OrderBy(r => r.NumInSet).ToList();
                            }
                        }

                        // хэширование
                        bytes = new SHA1CryptoServiceProvider().ComputeHash(BinarySerializeHelper.Serialize(kimRSAClone));
                    }
                    break;

                case "KimAES":
                    {
                        // The KimAES branch repeats the KimRSA steps, so both types hash under the
                        // same rules.
                        KimAES kimAESClone = o as KimAES;
                        kimAESClone.CRC = string.Empty;

                        if (kimAESClone.KimToVariant != null)
                        {
                            kimAESClone.KimToVariant = kimAESClone.KimToVariant.OrderBy(r => r.KimNo).ToList();
                            foreach (KimToVariant item in kimAESClone.KimToVariant)
                            {
                                item.Blanks = item.Blanks.OrderBy(r => r.NumInSet).ToList();
                            }
                        }

                        // хэширование
                        bytes = new SHA1CryptoServiceProvider().ComputeHash(BinarySerializeHelper.Serialize(kimAESClone));
                    }
                    break;
            }


            // вычисление строки
            string res = BitConverter.ToString(bytes).Replace("-", string.Empty);
            // BitConverter writes bytes as dash-separated hex pairs such as 0A-FF. Removing the
            // dashes leaves 40 uppercase hex characters for the 20-byte SHA-1 digest.
            return res;
        }

    }
}
