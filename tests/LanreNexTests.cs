using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LanreNex;
using LanreNex.DataBaseConnection;
using LanreNex.Enums;
using LanreNex.Helper;
using Xunit;

namespace Tests
{
    public class LanreNexTests
    {
        [Fact]
        public void CipherRoundTrip()
        {
            // The round trip covers an apostrophe and Cyrillic letters. An empty string maps to an
            // empty string in both directions.
            var secret = Crypt.Cipher("pa'ss слово");
            Assert.NotEqual("pa'ss слово", secret);
            Assert.Equal("pa'ss слово", Crypt.DeCipher(secret));
            Assert.Equal("", Crypt.Cipher(""));
            Assert.Equal("", Crypt.DeCipher(""));
        }

        [Fact]
        public void KimComputationsMakeAndCheckBarcodes()
        {
            // ProjectCode is static and shared, so it is set back to 0 at the end. If an assertion
            // fails before that, the value stays 2 for later tests.
            CommonSettings.ProjectCode = 2;
            var year = DateTime.Now.Year % 10;
            // 2, year digit, blank C (3), subject 05, kim 1234567, then the EAN-13 check digit.
            var code = KimComputations.GetEan13(1234567, EnumCollections.Subjects.Dallelin);
            Assert.Equal($"2{year}3051234567", code.Substring(0, 12));
            var digits = code.Select(c => c - '0').ToArray();
            // The EAN-13 check holds when the digits, weighted 1 at even positions and 3 at odd
            // ones, sum to a multiple of 10.
            Assert.Equal(0, Enumerable.Range(0, 13).Sum(i => digits[i] * (i % 2 == 0 ? 1 : 3)) % 10);
            Assert.Equal(code, KimComputations.GetEan13("9 1234567", EnumCollections.Subjects.Dallelin));
            Assert.Equal("1234567", KimComputations.GetKimNumberFromBarcode(code));
            // A string too short to hold a KIM number comes back unchanged.
            Assert.Equal("123", KimComputations.GetKimNumberFromBarcode("123"));
            // An unknown subject throws a plain Exception, not an ArgumentException.
            Assert.Throws<Exception>(() => KimComputations.GetEan13(10, (EnumCollections.Subjects)100));
            Assert.Equal(KimComputations.GetEan13(10, EnumCollections.Subjects.Math), KimComputations.GetEan13("10", EnumCollections.Subjects.Math));
            // The limits are checked on both overloads, with one value below 10 and one above
            // 99999999.
            foreach (var outOfRange in new Action[] { () => KimComputations.GetEan13(5, EnumCollections.Subjects.Math), () => KimComputations.GetEan13(123456789, EnumCollections.Subjects.Math), () => KimComputations.GetEan13("123456789", EnumCollections.Subjects.Math) })
                Assert.Equal("Номер КИМ должен быть в диапазоне от 10 до 99999999", Assert.Throws<Exception>(outOfRange).Message);

            // Changing only the last digit makes the check fail, so that digit is checked against
            // the others.
            Assert.True(KimComputations.CheckCRC(12345670));
            Assert.False(KimComputations.CheckCRC(12345671));
            // Spaces are dropped and the result is padded to 8 digits. Longer input passes through
            // unchanged, and empty input stays empty.
            Assert.Equal("00000123", KimComputations.NormalizationKim(" 12 3"));
            Assert.Equal("123456789", KimComputations.NormalizationKim("123456789"));
            Assert.Equal("", KimComputations.NormalizationKim(""));
            Assert.Equal(KimComputations.NormalizationKim(" 12 3"), KimHlp.KimResolve.NormalizationKim(" 12 3"));
            CommonSettings.ProjectCode = 0;
        }

        [Fact]
        public void DefineTechnologyAndEnumGetters()
        {
            Assert.Equal(2, DefineTechnology.DefineProtocolType(29));
            Assert.Equal(1, DefineTechnology.DefineProtocolType(5));
            Assert.Equal(EnumCollections.ProtocolType.Oral, DefineTechnology.GetProtocolType(2));
            Assert.Equal(EnumCollections.ProtocolType.Classic, DefineTechnology.GetProtocolType(0));
            Assert.True(DefineTechnology.IsOral(33));
            Assert.True(DefineTechnology.IsKoge(25) && DefineTechnology.IsDallelin(25));
            Assert.False(DefineTechnology.IsKoge(5));
            Assert.False(KimHlp.SubjectResolve.UseBlankC(25));
            Assert.True(KimHlp.SubjectResolve.UseBlankC(5));
            Assert.Equal(EnumCollections.Subjects.Dallelin, EnumCollections.GetSubjectNameById(5));
            Assert.Equal(EnumCollections.StationTask.RbdExport, EnumCollections.GetStationTaskById(3));
        }

        [Fact]
        public void DateTimeConverterReadsTheSqlFormatOnly()
        {
            Assert.Equal(new DateTime(2026, 6, 1, 10, 5, 7), DateTimeConverter.Convert("2026-06-01 10:05:07"));
            // Any other date format gives default(DateTime) rather than an exception.
            Assert.Equal(default(DateTime), DateTimeConverter.Convert("01.06.2026"));
        }

        [Fact]
        public void ExpertMarkConverterReadsAndChecksMarks()
        {
            // The argument order is row, column, mark.
            var mark = ExpertMarkConverter.GetExpertMark("3", "4", "2");
            Assert.Equal((3, 4, "2"), (mark.RowNumber, mark.ColumnNumber, mark.Mark));
            Assert.True(ExpertMarkConverter.CheckExpertMark(mark));
            // A non-numeric row or an empty mark gives null rather than throwing.
            Assert.Null(ExpertMarkConverter.GetExpertMark("x", "4", "2"));
            Assert.Null(ExpertMarkConverter.GetExpertMark("3", "4", ""));
            // Invalid or null marks become the bare text null, ready to be placed unquoted into
            // SQL.
            Assert.Equal("null", ExpertMarkConverter.ToSqlConvert("XX"));
            Assert.Equal("null", ExpertMarkConverter.ToSqlConvert(null));
            Assert.Equal("2", ExpertMarkConverter.ToSqlConvert("2"));
        }

        [Fact]
        public void TransactSqlDoublesQuotes()
        {
            // Each string argument has its quotes doubled. The number is inserted as is, and a
            // null string becomes an empty literal.
            var sql = TransactSQL.AnnulmentString(7, "t'1", "O'Neil", "host");
            Assert.Contains("SET @_stringID = 7;", sql);
            Assert.Contains("SET @_taskID = 't''1';", sql);
            Assert.Contains("'O''Neil', 'host')", sql);
            Assert.Contains("'O''Neil', 'h''st')", TransactSQL.AnnulmentProtocol(9, "O'Neil", "h'st"));
            Assert.Contains("'', 'x''')", TransactSQL.AutomaticAnnulmentProtocols(null, "x'"));
        }

        [Fact]
        public void LicenseIsRefusedWithoutAValidFile()
        {
            // Verify reads lic.lic from the current directory, so the test works in a fresh temp
            // folder and restores the old directory in finally. It checks a missing file, a bad
            // signature and a file without the expected elements.
            var old = Environment.CurrentDirectory;
            var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "lic-" + Guid.NewGuid())).FullName;
            try
            {
                Environment.CurrentDirectory = dir;
                Assert.Contains("Не найден файл лицензии", Assert.Throws<ApplicationException>(() => LicenseVerify.Verify()).Message);
                File.WriteAllText("lic.lic", "<license><Name>x</Name><Date>01.01.2020</Date><UpdateTo>01.01.2099</UpdateTo><Signature>forged</Signature></license>");
                Assert.Contains("не лицензирована", Assert.Throws<ApplicationException>(() => LicenseVerify.Verify()).Message);
                File.WriteAllText("lic.lic", "<license><Name>x</Name></license>");
                Assert.Contains("Ошибка чтения файла лицензии", Assert.Throws<ApplicationException>(() => LicenseVerify.Verify()).Message);
            }
            finally
            {
                Environment.CurrentDirectory = old;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void StreamWithProgressReportsReadAndWriteProgress()
        {
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, new byte[10]);
                var reports = new List<(long, long)>();
                using (var file = File.OpenRead(path))
                {
                    var stream = new StreamWithProgress(file);
                    stream.ProgressChanged += (s, e) => reports.Add((e.CurBytes, e.Length));
                    // The first read of the 10-byte file takes 6 bytes, giving 0.6. The second
                    // read gets only the remaining 4, so its report is (10, 10).
                    stream.Read(new byte[6], 0, 6);
                    Assert.Equal(0.6, stream.GetProgress(), 3);
                    stream.Read(new byte[6], 0, 6);
                }
                Assert.Equal(new[] { (6L, 10L), (10L, 10L) }, reports);

                reports.Clear();
                using (var file = File.Create(path))
                {
                    // With a length of 10000 and a step of 4096, each Write call moves the
                    // reported position by 4096, capped at 10000, whatever its byte count. The
                    // reports are 4096, 8192, 10000, and 10000 for the CopyTo. The file still
                    // receives the real 12 + 5 = 17 bytes.
                    var stream = new StreamWithProgress(file, 10000, 4096);
                    stream.ProgressChanged += (s, e) => reports.Add((e.CurBytes, e.Length));
                    for (int i = 0; i < 3; i++) stream.Write(new byte[4], 0, 4);
                    new MemoryStream(new byte[5]).CopyTo(stream);
                }
                Assert.Equal(new[] { 4096L, 8192L, 10000L, 10000L }, reports.Select(r => r.Item1));
                Assert.Equal(17, new FileInfo(path).Length);
            }
            finally { File.Delete(path); }
        }

        [Fact]
        public void AudioErrorsBecomeAdvice()
        {
            Assert.StartsWith("HRESULT:0x80070490.", AudioPlayerAddon.ExcToMessage("err", new Exception("failed 0x80070490")));
            // The code is found case-insensitively in the message, and the advice spells it in
            // upper case.
            Assert.StartsWith("HRESULT:0x8889000A.", AudioPlayerAddon.ExcToMessage("err", new Exception("0x8889000a")));
            Assert.Equal("err", AudioPlayerAddon.ExcToMessage("err", new Exception("other")));

            // The dictionary overload returns the per-track details at index 0 and the summary
            // with a count per code at index 1. An empty dictionary gives null.
            var many = AudioPlayerAddon.ExcToMessage(new Dictionary<int, Exception> { { 1, new Exception("0x80070490") }, { 2, new Exception("0x80070490") } });
            Assert.Contains("HRESULT:0x80070490 (2).", many[1]);
            Assert.Contains("Дорожка 2: System.Exception: 0x80070490", many[0]);
            var plain = AudioPlayerAddon.ExcToMessage(new Dictionary<int, Exception> { { 3, new Exception("broken") } });
            Assert.Contains("Дорожка 3: broken", plain[1]);
            Assert.Null(AudioPlayerAddon.ExcToMessage(new Dictionary<int, Exception>()));
        }

        [Fact]
        public void ColumnClickSortsAndRenumbers()
        {
            using (var list = new ListView { ListViewItemSorter = new ListViewColumnSorter() })
            {
                foreach (var name in new[] { "b", "C", "a" })
                    list.Items.Add(new ListViewItem(new[] { "", name }));
                // The handle is created so that sorting takes effect on the items. After the sort,
                // column 0 is renumbered from 1.
                list.CreateControl();
                var sort = new ListViewColumnSort();
                sort.Sort(list, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "1 a", "2 b", "3 C" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + " " + i.SubItems[1].Text));
                // A second click on the same column reverses the order. Case is ignored, so C
                // sorts after b.
                sort.Sort(list, new ColumnClickEventArgs(1));
                Assert.Equal(new[] { "C", "b", "a" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text));
            }
        }

        // The SQL Server stand-in that test.sh starts, with the rows of stubs/TdsServer/tables.txt.
        private static LanreNex.Models.Entities.ExamManager PrintKim(string password = "secret") => new LanreNex.Models.Entities.ExamManager
        {
            PrintKimServerName = "127.0.0.1,14330", PrintKimServerLogin = "station", PrintKimServerPassword = Crypt.Cipher(password), PrintKimDBProject = "PrintKim"
        };

        [Fact]
        public void TestReaderConnectionFindsThePrintedBarcodes()
        {
            var connection = new TestReaderConnection(PrintKim());
            // An unknown barcode gives an empty string, not null, and so does a null KIM number.
            Assert.Equal("00001002", connection.GetKimNumByBarcodeC("3500000000002"));
            Assert.Equal("", connection.GetKimNumByBarcodeC("3500000000009"));
            Assert.Equal("2500000000001", connection.GetBarcodeABByKimNum("00001001"));
            Assert.Equal("", connection.GetBarcodeABByKimNum(null));
            // A wrong password surfaces as a SqlException from the login, not as an empty result.
            Assert.Throws<System.Data.SqlClient.SqlException>(() => new TestReaderConnection(PrintKim("wrong")).GetKimNumByBarcodeC("3500000000002"));
        }

        [Fact]
        public void GetAISProjectsListsTheAccessibleProjectDatabasesNewestFirst()
        {
            // Only databases that the station login may open are listed, with the newest year
            // first.
            Assert.Equal(new[] { "Analysis_2026", "Analysis_2025" },
                new OtherDataBaseConection().GetAISProjects("Data Source=127.0.0.1,14330;User ID=station;Password=secret;Initial Catalog=master"));
        }

        [Fact]
        public void TaskGetFormatPicksTheTaskTypesFormat()
        {
            // GetFormat picks the format of the given task type. Type 0 falls back to
            // Task14Format, and a type without a format, such as 16, gives null.
            var task = new LanreNex.Models.Entities.Task { Task14Format = ".py", Task131Format = ".txt", Task152Format = ".xlsx" };
            Assert.Equal(".txt", task.GetFormat(131));
            Assert.Equal(".xlsx", task.GetFormat(152));
            Assert.Equal(".py", task.GetFormat(0));
            Assert.Null(task.GetFormat(16));
        }
    }
}
