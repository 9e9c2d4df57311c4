/*
 * Indexes a folder tree of KIM XML files into KimRecord entries and caches that index as a binary
 * file named kims.dat. UpdateKimRecordsFromXMLLibrary rebuilds records, kimTree and kimFiles from
 * scratch by scanning the tree and loading each XML. The Get*List methods then derive distinct
 * dates, subjects and variants from records. Save writes records, and Load reads them back and
 * returns them without changing records. Both file methods turn any failure into an
 * ArgumentException that carries only the original message.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;

namespace ZenneTra.Kim
{
    /// <summary>
    /// One index row: the date, subject and variant read from a KIM XML, plus the path the XML came
    /// from.
    /// </summary>
    [Serializable]
    public class KimRecord
    {
        public DateTime ExamDate { get; set; }
        public int SubjectCode { get; set; }
        public int VariantCode { get; set; }
        public string KimPath { get; set; }
    }

    [Serializable]
    public class KimList
    {
        public List<string> kimFiles { get; set; }

        private string fileName = "kims.dat";
        private string file_Format = ".XML";
        private List<string> kimTree = new List<string>();
        /// <summary>
        /// Uses a BindingList so that bound clients get change notifications while a rebuild clears
        /// and refills it.
        /// </summary>
        public BindingList<KimRecord> records = new BindingList<KimRecord>();
        public KimList() => kimFiles = new List<string>();

        /// <summary>
        /// Returns distinct exam dates in first-seen order. It compares full DateTime values, so
        /// two times on the same day count as two entries.
        /// </summary>
        public List<DateTime> GetDatesList()
        {
            var retVal = new List<DateTime>();
            foreach (KimRecord k in records)
            {
                if (!retVal.Contains(k.ExamDate)) retVal.Add(k.ExamDate);
            }
            return retVal;
        }
        
        public List<int> GetSubjectList()
        {
            var retVal = new List<int>();
            foreach (KimRecord k in records)
            {
                if (!retVal.Contains(k.SubjectCode)) retVal.Add(k.SubjectCode);
            }
            return retVal;
        }

        /// <summary>
        /// Unlike GetDatesList, this matches on the calendar day only and ignores the time of day.
        /// The result is the distinct variant codes in first-seen order, or an empty list if
        /// nothing matches.
        /// </summary>
        public List<int> GetVariantList(int subject,DateTime date)
        {
            var retVal = new List<int>();
            foreach (KimRecord k in records.Where(r=> r.ExamDate.Date ==date.Date && r.SubjectCode==subject))
            {
                if (!retVal.Contains(k.VariantCode)) retVal.Add(k.VariantCode);
            }
            return retVal;
        }

        /// <summary>
        /// Writes records to kims.dat inside the folder given by path, overwriting any existing
        /// file.
        /// </summary>
        public void Save(string path)
        {
            try
            {
                using (var fs = File.Create(Path.Combine(path,fileName)))
                {
                    byte[] data = BinarySerializeHelper.Serialize(records);
                    fs.Write(data, 0, data.Length);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception ex) { throw new ArgumentException(ex.Message); }
        }

        /// <summary>
        /// A missing or empty file throws, and the catch below rethrows it as an ArgumentException.
        /// The records field itself is left untouched.
        /// </summary>
        public BindingList<KimRecord> Load(string path)
        {
            var retVal = new BindingList<KimRecord>();
            try
            {
                if (!File.Exists(Path.Combine(path, fileName))) throw new ApplicationException($"Файл {Path.Combine(path, fileName)} не найденн");
                else
                {
                    using (var fs = File.OpenRead(Path.Combine(path, fileName)))
                    {
                        if (fs.Length == 0)
                        {
                            throw new ApplicationException($"Ошибка чтения файа {Path.Combine(path, fileName)}: файл нулевой длины.");
                        }
                        else
                        {
                            byte[] data = new byte[fs.Length];
                            fs.Read(data, 0, data.Length);
                            retVal = BinarySerializeHelper.Deserialize<BindingList<KimRecord>>(data); 
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
                return retVal;
            }
            catch (Exception ex) { throw new ArgumentException(ex.Message); }
        }

        /// <summary>
        /// Appends every subdirectory below path, depth-first, with each level added before its
        /// children are scanned. For a root with folders A and B, A's children are listed after
        /// both A and B.
        /// </summary>
        private void DirectoryRecursionScan(string path)
        {
            var level = Directory.GetDirectories(path).ToList();
            kimTree.AddRange(level);
            foreach (var l in level) DirectoryRecursionScan(l);
        }

        public List<string> UpdateKimRecordsFromXMLLibrary(string path)
        {
            var retVal = new List<string>();
            // A null path does nothing and returns an empty list, keeping the previous records.
            if (path != null)
            {
                records.Clear();
                kimTree.Clear();
                kimFiles.Clear();
                DirectoryRecursionScan(path);
                // A file matches when its full path contains .XML or .xml anywhere. Mixed-case
                // extensions such as .Xml do not match.
                kimFiles.AddRange(Directory.GetFiles(path).Where(r => r.Contains(file_Format.ToUpper()) || r.Contains(file_Format.ToLower())).ToList()) ;
                foreach (var dir in kimTree) kimFiles.AddRange(Directory.GetFiles(dir).Where(r => r.Contains(file_Format.ToUpper()) || r.Contains(file_Format.ToLower())).ToList()) ;
                // Returns only this message, and records stays cleared.
                if (kimFiles.Count == 0) return new List<string>() { "Не найдено ни одного kim файла" };
                
                foreach (string kimFile in kimFiles)
                {
                    if (!File.Exists(kimFile)) retVal.Add($"Файл {kimFile} не найденн");
                    var kimXml = new zenneTra.Kim.kimXML();
                    var xmlError = kimXml.Load(kimFile);
                    // Files whose load reports any message are left out without adding to retVal.
                    // Only missing files are reported.
                    if (xmlError.Count == 0)
                    {
                        records.Add(new KimRecord()
                        {
                            ExamDate = kimXml.Variant.ExamDate,
                            KimPath = kimFile,
                            SubjectCode = kimXml.Variant.SubjectCode,
                            VariantCode = kimXml.Variant.VariantCode
                        });
                    }                    
                }
            }
            return retVal;            
        }
    }
}
