/*
 * Loads a KIM variant description from an XML file, lists the PDF and audio files it references,
 * checks that those files exist beside it, and can move them all, with the XML, to another folder.
 * Load must run first, because it records sourcePath, and CheckKimFiles and ReplaceKim look for
 * the listed files in that path's directory. Every operation reports problems as a list of
 * messages instead of throwing, and an empty list means success.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace ZenneTra.Kim
{
    public class Kim : Interfaces.IKim, IDisposable
    {

        public Variant Variant { get; set; }
        /// <summary>
        /// Holds the path of the last file passed to Load, set even when that load fails. It is
        /// null until Load is called.
        /// </summary>
        private string sourcePath { get; set; }

        public Kim() => this.Variant = new Variant();
        public Kim(Variant variant) => this.Variant = variant;

        /// <summary>
        /// The first entry is always the variant PDF named after VariantCode, so code 305 gives
        /// 305.pdf. Audio file names follow in task, then preparation, then answer order. Null
        /// names are skipped and duplicates are kept.
        /// </summary>
        public List<string> GetKimFileList()
        {
            var retVal = new List<string>();
            retVal.Add($"{Variant.VariantCode}.pdf");
            foreach (Task t in Variant.Tasks)
            {
                foreach (Preparation p in t.Preparations)
                {
                    if (p.WavFile != null) retVal.Add(p.WavFile);
                    foreach (Answer a in p.Answers)
                    {
                        if (a.WavFile != null) retVal.Add(a.WavFile);
                    }
                }
            }
            return retVal;
        }

        public List<string> CheckKimFiles()
        {
            var retVal = new List<string>();
            var kimFilesToCheck = GetKimFileList();

            foreach (string fileToCheck in kimFilesToCheck)
            {
                // Each path is built by joining the source file's directory and the listed name
                // with a backslash.
                if (!File.Exists(Path.GetDirectoryName(sourcePath) + "\\" + fileToCheck))
                    retVal.Add($"Не хватает файла: {Path.GetDirectoryName(sourcePath) + "\\" + fileToCheck}");
            }

            return retVal;
        }

        public List<string> ReplaceKim(string targetPath)
        {
            if (targetPath == null)
                return new List<string> {"Не указан путь сохранения использованных КИМ."};
            if (!Directory.Exists(targetPath)) Directory.CreateDirectory(targetPath);
            var kimFilesToMove = GetKimFileList();
            foreach (string s in kimFilesToMove)
            {
                var filePath = Path.GetDirectoryName(sourcePath) + "\\" + s;
                // Stops at the first missing or failing file. Files moved before that point stay
                // in targetPath.
                if (!File.Exists(filePath)) return new List<string>() { $"Файл {filePath} не найден."};
                try
                {
                    File.Move(filePath, targetPath + "\\" + s);
                }
                catch (Exception ex) { return new List<string>() { ex.Message }; }
            }
            try
            {
                // The XML file itself moves last, only after every listed file has moved.
                File.Move(sourcePath,targetPath + "\\" + Path.GetFileName(sourcePath));
            }
            catch(Exception ex) { return new List<string> { ex.Message }; }
            return new List<string>();
        }
        public List<string> Save(string path)
        {
            try
            {
                using (var fs = File.Create(path))
                {
                    var data = XmlSerializeHelper.Serialize(Variant);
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
            // Stored before any check so that later file operations use this directory even when
            // this load reports an error.
            sourcePath = path;
            var retVal = new List<string>();
            try
            {
                if (!File.Exists(path)) retVal.Add($"Файл {path} не найденн");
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
                            // Variant is replaced only when the file is non-empty and
                            // deserializes. Otherwise the earlier Variant stays.
                            Variant = XmlSerializeHelper.Deserialize<Variant>(data);
                            fs.Flush();
                            fs.Close();
                        }
                    }
                }
            }
            catch (Exception ex) {
                retVal.Add(ex.Message);
            }
            return retVal;
        }

        public void Dispose()
        {
            
        }

    }
}
