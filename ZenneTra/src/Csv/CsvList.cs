/*
 * Loads KIM-to-variant binding records from every .csv file under a folder tree and checks each
 * line's field count and the check digit of its KIM number. It then answers the lookups used while
 * encrypting: regions, dates, subjects, variant codes and bindings. Load must run first; it clears
 * records and rebuilds csvTree and filesNames. A line that fails validation is skipped and
 * reported, not fatal, and Save writes the records back in the same semicolon-separated layout.
 */
using ZenneTra.Csv.Interfaces;
using ZenneTra.Rsa;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;

namespace ZenneTra.Csv
{
    /// <summary>
    /// State shared by every query method; only Load and direct assignment change it.
    /// </summary>
    public class CsvList : IVariableEncriptionInformation
    {
        #region Properties

        public List<ICsv> records { get; set; }

        #endregion Properties

        #region Public Constructors

        public CsvList()
        {
            records = new List<ICsv>();
        }

        #endregion Public Constructors

        #region Private Methods

        /// <summary>
        /// Depth-first walk that appends every descendant directory to csvTree; the caller adds the
        /// root itself.
        /// </summary>
        private void DirectoryRecursionScan(string path) // рекурсивно собрать все вложенные папки по указанному пути.
        {
            var subDirs = Directory.GetDirectories(path).ToList();

            csvTree.AddRange(subDirs);

            foreach (var subDir in subDirs)
                DirectoryRecursionScan(subDir);
        }

        #endregion Private Methods

        #region Fields

        /// <summary>
        /// Six digits, two each for year, month and day, used both for parsing in Load and for
        /// writing in Save.
        /// </summary>
        private string exam_Date_Format = "yyMMdd";
        /// <summary>
        /// Matched with EndsWith, which is case-sensitive, so files ending in ".CSV" are not picked
        /// up.
        /// </summary>
        private string file_Format = ".csv";
        private string separator = ";";

        private List<string> csvTree = new List<string>();

        private List<string> filesNames = new List<string>();
        #endregion Fields

        #region Public Methods

        public List<string> Load(string path)
        {
            var res = new List<string>();
            // A null path returns an empty list and leaves the previous records in place.
            if (path != null)
            {
                records.Clear();
                csvTree.Clear();
                csvTree.Add(path);
                DirectoryRecursionScan(path);
                filesNames = new List<string>();
                foreach (var s in csvTree)
                    filesNames.AddRange(Directory.GetFiles(s).ToList().Where(r => r.EndsWith(file_Format)));

                // Records have already been cleared, so a folder without CSV files leaves the list
                // empty.
                if (filesNames.Count == 0)
                    return new List<string> { "Не найдено ни одного CSV файла" };

                foreach (var fileName in filesNames)
                {
                    // A file that disappears after listing stops the whole load. Only this message
                    // is returned, while records added from earlier files stay.
                    if (!File.Exists(fileName))
                    {
                        return new List<string> { $"Файл {fileName} не найденн" };
                    }
                    using (var fileParser = new TextFieldParser(fileName))
                    {
                        fileParser.TextFieldType = FieldType.Delimited;
                        fileParser.SetDelimiters(separator);
                        int recordCounter = 0;
                        while (!fileParser.EndOfData)
                        {
                            // One-based counter of parsed records, shown in error messages as
                            // "counter_fields".
                            recordCounter++;
                            var readData = fileParser.ReadFields();
                            // Exactly 10 fields are required. Columns 5 to 7 are not copied into
                            // the record.
                            if (readData.Length == 10)
                            {
                                // The KIM number in column 3 is check-digit tested before any
                                // parsing, and a failing line is reported and skipped.
                                if (CheckCRC(readData[3]))
                                {
                                    try
                                    {
                                        // Bad numeric or date text throws FormatException, which
                                        // is caught below. A number too large for int throws
                                        // OverflowException, which this catch does not handle, so
                                        // it leaves Load.
                                        records.Add(
                                            new Csv
                                            {
                                                UnusedField0 = int.Parse(readData[0]),
                                                SubjectCode = int.Parse(readData[1]),
                                                ExamDate = DateTime.ParseExact(readData[2], exam_Date_Format, CultureInfo.InvariantCulture),
                                                KimNo = readData[3],
                                                BarCode = readData[4],
                                                VariantCode = int.Parse(readData[8]),
                                                RegionCode = int.Parse(readData[9])
                                            });
                                    }
                                    catch (FormatException)
                                    {
                                        res.Add($"\r\nНеверный формат поля CSV файла\r\n{fileName}:\r\n{recordCounter}_{string.Join(separator, readData)}\r\n");
                                    }
                                }
                                else
                                {
                                    res.Add($"\r\nНеворное значение контрольной суммы номера КИМ CSV файла\r\n{fileName}:\r\n{recordCounter}_{string.Join(separator, readData)}\r\n");
                                }
                            }
                            else
                                res.Add($"\r\nНеворное количество полей ({readData.Length} ожидалось 10) CSV файла\r\n{fileName}:\r\n{recordCounter}_{string.Join(separator, readData)}\r\n");
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// вернуть количество записей
        /// </summary>
        /// <returns></returns>
        public int GetRecordsCount() => records.Count;

        /// <summary>
        /// Creates a missing directory and overwrites the file. Only the numeric format items pad:
        /// subject 5, variant 12 and region 7 are written as "05", "0012" and "07". KimNo and
        /// BarCode are strings, so their D7 and S13 specifiers are ignored.
        /// </summary>
        public List<string> Save(string path)
        {
            try
            {
                var directory = Path.GetDirectoryName(path);
                if (!string.IsNullOrEmpty(directory) && !Directory.Exists(directory)) Directory.CreateDirectory(directory);
                using (StreamWriter sw = new StreamWriter(path))
                {
                    foreach (var record in records)
                    {
                        sw.WriteLine("{0:D1}" + separator + "{1:D2}" + separator + "{2}" + separator + "{3:D7}" + separator + "{4:S13}" + separator + "{5}" + separator + "{6}" + separator + "{7}" + separator + "{8:D4}" + separator + "{9:D2}",
                            record.UnusedField0,
                            record.SubjectCode,
                            record.ExamDate.ToString(exam_Date_Format),
                            record.KimNo,
                            record.BarCode,
                            record.UnusedField1,
                            record.UnusedField2,
                            record.UnusedField3,
                            record.VariantCode,
                            record.RegionCode);
                        sw.Flush();
                    }
                }
            }
            catch (Exception ex)
            {
                return new List<string> { ex.Message };
            }
            return new List<string>();
        }

        /// <summary>
        /// получить список регионов проводивших указанные в запросе предметы экзаменов в указанные даты.
        /// </summary>
        /// <param name="dates"></param>
        /// <param name="subjects"></param>
        /// <returns></returns>
        public List<int> GetRegionsList(List<DateTime> dates, List<int> subjects)
        {
            // Regions come out without duplicates, in order of first appearance. Dates are
            // compared by calendar day, and both arguments must be non-null.
            var result = new List<int>();
            foreach (var date in dates)
            {
                foreach (var subject in subjects)
                {
                    foreach (var r in records.Where(r => r.ExamDate.Date == date.Date && (r.SubjectCode == subject)))
                    {
                        if (!result.Contains(r.RegionCode))
                            result.Add(r.RegionCode);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Вернуть список дат проведения экзаменов по указанным кодам вариантов.
        /// </summary>
        /// <param name="variant"></param>
        /// <returns></returns>
        public List<DateTime> GetDatesList(List<int> variant)
        {
            // Union drops repeated dates and keeps the order of first appearance; the whole
            // DateTime is compared, but dates parsed from yyMMdd carry no time part.
            var result = new List<DateTime>();
            foreach (var v in variant)
            {
                result = result.Union(records.
                    Where(r => r.VariantCode == v).
                    Select(r => r.ExamDate)).ToList();
            }
            return result;
        }

        /// <summary>
        /// Вернуть список дат проведения экхзаменов по указанному предмету и региону
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="region"></param>
        /// <returns></returns>
        public List<DateTime> GetDatesToSubjectList(int subject, int region) => records.Where(r => r.SubjectCode == subject && r.RegionCode == region).Select(r => r.ExamDate).Distinct().ToList();

        /// <summary>
        /// вернуть список предметов, соответствующих указанным кодам вариантов
        /// </summary>
        /// <param name="variant"></param>
        /// <returns></returns>
        public List<int> GetSubjectsList(List<int> variant)
        {
            // Subject codes of all records with any of the given variant codes, without
            // duplicates.
            var result = new List<int>();

            foreach (var v in variant)
            {
                result = result.Union(records.
                    Where(r => r.VariantCode == v).
                    Select(r => r.SubjectCode).Distinct()).ToList();
            }
            return result;
        }

        public List<int> GetVariantList(int subject, int region, DateTime date)
        {
            // Distinct variant codes for one subject and region on one calendar day, in order of
            // first appearance.
            var result = new List<int>();

            foreach (var r in records.Where(r => r.ExamDate.Date == date.Date && r.SubjectCode == subject && r.RegionCode == region))
            {
                if (!result.Contains(r.VariantCode))
                    result.Add(r.VariantCode);
            }

            return result;
        }

        /// <summary>
        /// Вернуть список кодов регионов фигурирующих в csv
        /// </summary>
        /// <returns></returns>
        public List<int> GetRegions() => records.GroupBy(r => r.RegionCode).OrderBy(r => r.Key).Select(r => r.Key).ToList();

        /// <summary>
        /// One binding per matching record with no de-duplication, so a repeated CSV line gives a
        /// repeated binding in the encrypted container.
        /// </summary>
        public List<KimToVariant> GetKimToVariant(int variant, int region) => records.Where(r => r.VariantCode == variant && r.RegionCode == region).Select(r => new KimToVariant() { VariantCode = r.VariantCode, KimNo = r.KimNo }).ToList();

        /// <summary>
        /// Returns the list built by the last Load itself; a later Load replaces the field with a
        /// new list, so earlier callers keep the old one.
        /// </summary>
        public List<string> GetFilesList() => filesNames;

        /// <summary>
        /// Re-runs the check digit over the stored records; records that came through Load have
        /// already passed it.
        /// </summary>
        public List<string> CheckKimNombers()
        {
            var res = new List<string>();
            foreach (var item in records)
            {
                if (!CheckCRC(item.KimNo))
                {
                    res.Add("Ошибка неверный номер КИМ: " + item.KimNo + "\r\n");
                }
            }

            return res;
        }

        public string GetAnyForDateSubjectVariant(DateTime examDate, int subjectCode, int variantCode)
        {
            // Unlike the other lookups, this compares the full DateTime. An empty string means a
            // match exists; otherwise the message describes the mismatch.
            return records.Where(r => r.ExamDate == examDate && r.SubjectCode == subjectCode && r.VariantCode == variantCode).Any() ? string.Empty: $"В связках не найден соответствующий код варианта {variantCode} или дата экхзамена {examDate} или код предмета {subjectCode}";
        }

        /// <summary>
        /// Splits the number into its eight lowest decimal digits, kim[0] being the units digit,
        /// and treats kim[0] as the check digit. Text that is not an int returns false, and digits
        /// above the eighth are ignored.
        /// </summary>
        public bool CheckCRC(string kimNo)
        {
                var kim = new int[8];
                if (!int.TryParse(kimNo, out var number)) return false;

                for (int i = 0; i < kim.Length; i++)
                    kim[i] = (int)Math.Truncate(number / Math.Pow(10, i) % 10);

                // Digits at positions 2, 4 and 6 count once, and those at 1, 3, 5 and 7 count
                // three times. For "1234565": 5+3+1 + 3*(6+4+2+0) = 45.
                var S = kim[2] + kim[4] + kim[6] + 3 * (kim[1]+ kim[3] + kim[5] + kim[7]);

                var S1 = S;

                // Rounds S up to the next multiple of 10. S = 45 gives S1 = 50, so the check digit
                // must be 5, and "1234565" passes while "1234567" fails.
                while (S1 % 10 > 0)
                   S1++;

                return kim[0] == (S1 - S);
        }
        #endregion Public Methods
    }
}
