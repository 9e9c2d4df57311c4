/*
 * Holds the list of variants that form one electronic KIM and stores it as a protobuf file. Save
 * writes only the Variant list, and Load replaces it from such a file, both reporting problems as
 * messages. The Serializable attribute lets the whole object go through binary serialization, as
 * EKimRSA does before encrypting.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.IO;

using ZenneTra.eKim.Interfaces;

using ProtoBuf;

namespace ZenneTra.eKim
{
    [Serializable]
    public class EKim : IeKim, IDisposable
    {
        
        public List<Variant> Variant { get; set; }

        public EKim() => Variant = new List<Variant>();
        public EKim(List<Variant> variant) => Variant = variant;

        /// <summary>
        /// Joins the variant codes with a comma and a space, so codes 101 and 102 give "101, 102".
        /// An empty list gives an empty string.
        /// </summary>
        public override string ToString()
        {
            string ret = string.Empty;
            foreach (var i in Variant.Select((r, i) => new { Row = r, Index = i }))
            {
                if (i.Index != 0) ret += ", ";
                ret += i.Row.VariantCode.ToString();
            }
            return ret;
        }

        public List<string> Save(string path)
        {
            try
            {
                using (var fs = File.Create(path))
                {
                    byte[] data = ProtoBufSerializeHelper.Serialize(Variant);
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception ex) { return new List<string>() { ex.Message }; }
            return new List<string>();
        }

        public List<string> Load(string path)
        {
            var retVal = new List<string>();
            try
            {
                if (!File.Exists(path)) retVal.Add($"Файл {path} не найден");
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
                            // Variant is replaced only when the file is non-empty and readable.
                            // Otherwise the previous list stays.
                            Variant = ProtoBufSerializeHelper.Deserialize<List<Variant>>(data);
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                retVal.Add(ex.Message);
            }
            return retVal;
        }
        /// <summary>
        /// Removes the first variant with that code. When none matches, Remove receives null and
        /// the list is unchanged.
        /// </summary>
        public void RemoveVariant(int variant) => Variant.Remove(Variant.Where(r => r.VariantCode == variant).FirstOrDefault());

        public void Dispose() { }
    }
}
