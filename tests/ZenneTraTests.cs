/*
 * Exercises the ZenneTra library: KIM variant XML files and their media, a library scan,
 * conversion into eKim with embedded bytes, and CSV or typography-order bindings of KIM numbers to
 * variants and regions. It also covers AES- and RSA-packed eKim packages and PureSerializer. The
 * helpers build the chain: KimOf makes a two-task variant, SaveKimWithFiles writes its XML and
 * placeholder media, EKimOf converts several variants into one EKim, and Csv and Typography write
 * a binding source and load it back. The packing tests combine EKimOf with either binding source
 * through the shared IVariableEncriptionInformation interface.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using ZenneTra;
using ZenneTra.Aes;
using ZenneTra.Csv;
using ZenneTra.Kim;
using ZenneTra.Rsa;
using EKim = ZenneTra.eKim.EKim;

namespace Tests
{
    public class ZenneTraTests : TempFolderTest
    {
        // KIM numbers whose last digit is the right check digit (and one whose is not).
        private const string Kim1 = "12345670", Kim2 = "12345687", BadKim = "12345671";
        /// <summary>
        /// The exam date shared by every variant, order and CSV row; the date field in Row must
        /// match it.
        /// </summary>
        private static readonly DateTime Day = new DateTime(2026, 6, 1);
        /// <summary>
        /// Joins dir with the given parts.
        /// </summary>
        private string PathOf(params string[] parts) => Path.Combine(new[] { dir }.Concat(parts).ToArray());

        /// <summary>Runs the call with the temporary folder as the current one, for relative paths.</summary>
        private T InDir<T>(Func<T> call)
        {
            // The current directory is process-wide, so it is restored in finally even when the
            // call throws.
            var current = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try { return call(); }
            finally { Environment.CurrentDirectory = current; }
        }

        /// <summary>A KIM variant of two tasks, each with a spoken preparation and one spoken answer.</summary>
        private static Kim KimOf(int variant) => new Kim(new Variant
        {
            SubjectCode = 25, VariantCode = variant, ExamDate = Day,
            Tasks = Enumerable.Range(1, 2).Select(t => new Task
            {
                Number = t, Label = $"{t}.1",
                Preparations = { new Preparation { Number = 1, PDFPageNumber = t, WavFile = $"{variant}_t{t}_prep.wav", Duration = TimeSpan.FromMinutes(1.5),
                    Answers = { new Answer { Number = 1, PDFPageNumber = t, WavFile = $"{variant}_t{t}_ans.wav", Duration = TimeSpan.FromMinutes(2) } } } }
            }).ToList()
        });

        /// <summary>
        /// Saves the XML as {VariantCode}.xml, asserting no errors, then writes a text placeholder
        /// for every file GetKimFileList names, so CheckKimFiles finds them all; returns the XML
        /// path.
        /// </summary>
        private string SaveKimWithFiles(Kim kim, string folder)
        {
            Directory.CreateDirectory(folder);
            var xml = Path.Combine(folder, $"{kim.Variant.VariantCode}.xml");
            Assert.Empty(kim.Save(xml));
            foreach (var file in kim.GetKimFileList())
                File.WriteAllText(Path.Combine(folder, file), "bytes of " + file);
            return xml;
        }

        /// <summary>
        /// Each variant's XML and media go into their own folder lib/{v}, and a fresh KimOf(v) is
        /// converted from there, filling variant through ref; the converted variants make up the
        /// EKim in the order given.
        /// </summary>
        private EKim EKimOf(params int[] variants) => new EKim(variants.Select(v =>
        {
            var variant = new ZenneTra.eKim.Variant();
            Assert.Empty(KimToEKim.convertToEKim(KimOf(v), ref variant, Path.GetDirectoryName(SaveKimWithFiles(KimOf(v), PathOf("lib", v.ToString())))));
            return variant;
        }).ToList());

        /// <summary>
        /// Overwrites csv/bindings.csv with the lines and loads the whole folder; the errors Load
        /// returns are ignored here.
        /// </summary>
        private CsvList Csv(params string[] lines)
        {
            Directory.CreateDirectory(PathOf("csv"));
            File.WriteAllLines(PathOf("csv", "bindings.csv"), lines);
            var csv = new CsvList();
            csv.Load(PathOf("csv"));
            return csv;
        }

        /// <summary>
        /// Ten semicolon fields with the KIM number fourth and the region last; the variant is
        /// padded to four digits, so 1 becomes "0001".
        /// </summary>
        private static string Row(string kim, int variant, int region) => $"0;25;260601;{kim};2500000000001;;;;{variant:D4};{region}";

        /// <summary>
        /// One order with one exam for subject 25 on Day and one region 77; the i-th KIM number
        /// gets variant i+1 and two blanks listed B2 before B1. The order is saved to
        /// orders/order.xml and the folder loaded into a new object, asserting no errors.
        /// </summary>
        private typographyCypher Typography(params string[] kims)
        {
            var region = new Region { Code = 77, Name = "Регион" };
            for (int i = 0; i < kims.Length; i++)
                region.Set.Add(new Set { Number = kims[i], Variant = i + 1, Blank = { new Blank { NumInSet = 2, Number = "B2" }, new Blank { NumInSet = 1, Number = "B1" } } });
            var order = new Order { PressOrderID = 1, TestTypeCode = 1, examTechnologyCode = { new ExamTechnologyCode { Code = 5,
                exam = { new Exam { SubjectCode = 25, ExamDate = Day.ToString("yyyy.MM.dd"), SubjectName = "Информатика", regions = { region } } } } } };
            Directory.CreateDirectory(PathOf("orders"));
            new typographyCypher { Order = order }.Save(PathOf("orders", "order.xml"));
            var typography = new typographyCypher();
            Assert.Empty(typography.Load(PathOf("orders")));
            return typography;
        }

        [Fact]
        public void KimSavesLoadsChecksAndMovesItsFiles()
        {
            var xml = PathOf("7.xml");
            Assert.Empty(KimOf(7).Save(xml));
            var kim = new Kim();
            Assert.Empty(kim.Load(xml));
            Assert.Equal((25, 7, Day), (kim.Variant.SubjectCode, kim.Variant.VariantCode, kim.Variant.ExamDate));
            Assert.Equal(TimeSpan.FromMinutes(1.5), kim.Variant.Tasks[1].Preparations[0].Duration);
            // The PDF comes first, then each task's preparation and answer recordings in task
            // order.
            Assert.Equal(new[] { "7.pdf", "7_t1_prep.wav", "7_t1_ans.wav", "7_t2_prep.wav", "7_t2_ans.wav" }, kim.GetKimFileList());
            // Before any media exist, each of the five files yields one message.
            Assert.Equal(5, kim.CheckKimFiles().Count);

            SaveKimWithFiles(kim, dir);
            Assert.Empty(kim.CheckKimFiles());
            Assert.Equal("Не указан путь сохранения использованных КИМ.", kim.ReplaceKim(null).Single());
            // ReplaceKim moves the XML and its five media files, six in all, into the target
            // folder, so the original XML no longer exists.
            Assert.Empty(kim.ReplaceKim(PathOf("used")));
            Assert.Equal(6, Directory.GetFiles(PathOf("used")).Length);
            Assert.False(File.Exists(xml));
            Assert.Contains("не найден", new Kim().Load(xml).Single());

            // kimXML, in the lower-case zenneTra.Kim namespace, saves and loads a Variant on its
            // own, and a missing file gives one not-found message.
            var kimXml = new zenneTra.Kim.kimXML { Variant = KimOf(8).Variant };
            kimXml.Save(xml);
            var back = new zenneTra.Kim.kimXML();
            Assert.Empty(back.Load(xml));
            Assert.Equal(8, back.Variant.VariantCode);
            Assert.Contains("не найден", new zenneTra.Kim.kimXML().Load(PathOf("none.xml")).Single());
        }

        [Fact]
        public void KimListScansAFolderTreeAndKeepsItsRecords()
        {
            SaveKimWithFiles(KimOf(7), PathOf("lib", "a"));
            var other = KimOf(8);
            other.Variant.SubjectCode = 29;
            // The second variant sits two folders deep, has subject 29, and its file is renamed
            // with an upper-case ".XML" extension, yet the scan below still finds it.
            File.Move(SaveKimWithFiles(other, PathOf("lib", "b", "c")), PathOf("lib", "b", "c", "8.XML"));

            var list = new KimList();
            Assert.Empty(list.UpdateKimRecordsFromXMLLibrary(PathOf("lib")));
            Assert.Equal(new[] { (Day, 25, 7, PathOf("lib", "a", "7.xml")), (Day, 29, 8, PathOf("lib", "b", "c", "8.XML")) },
                list.records.Select(r => (r.ExamDate, r.SubjectCode, r.VariantCode, r.KimPath)).OrderBy(r => r.Item3));
            Assert.Equal(new[] { Day }, list.GetDatesList());
            Assert.Equal(new[] { 25, 29 }, list.GetSubjectList().OrderBy(s => s));
            // Only variant 8 has subject 29 on Day.
            Assert.Equal(new[] { 8 }, list.GetVariantList(29, Day));
            // A second scan, of the same library named relative to the current folder, replaces the records.
            Assert.Empty(InDir(() => list.UpdateKimRecordsFromXMLLibrary("lib")));
            // The records now hold the paths as the relative folder name produced them, not full
            // paths.
            Assert.Equal(new[] { Path.Combine("lib", "a", "7.xml"), Path.Combine("lib", "b", "c", "8.XML") }, list.records.Select(r => r.KimPath).OrderBy(p => p));

            list.Save(dir);
            // Load returns the two saved records.
            Assert.Equal(2, new KimList().Load(dir).Count);
            // A folder with no saved list makes Load throw ArgumentException rather than return a
            // message.
            Assert.Contains("не найденн", Assert.Throws<ArgumentException>(() => new KimList().Load(PathOf("lib"))).Message);
            Directory.CreateDirectory(PathOf("empty"));
            Assert.Equal("Не найдено ни одного kim файла", new KimList().UpdateKimRecordsFromXMLLibrary(PathOf("empty")).Single());
        }

        [Fact]
        public void ConvertToEKimCarriesTheBytes_AndNamesAMissingFile()
        {
            var folder = Path.GetDirectoryName(SaveKimWithFiles(KimOf(7), dir));
            var variant = new ZenneTra.eKim.Variant();
            Assert.Empty(KimToEKim.convertToEKim(KimOf(7), ref variant, folder));
            Assert.Equal((25, 7, Day), (variant.SubjectCode, variant.VariantCode, variant.ExamDate));
            // The PDF and the recordings are carried as their file bytes.
            Assert.Equal(File.ReadAllBytes(PathOf("7.pdf")), variant.PdfFile);
            Assert.Equal(File.ReadAllBytes(PathOf("7_t2_ans.wav")), variant.Tasks[1].Preparations[0].Answers[0].AudioFile);
            // A TimeSpan of 1.5 minutes is carried as the integer 1500.
            Assert.Equal(1500, variant.Tasks[0].Preparations[0].Duration);

            File.Delete(PathOf("7_t2_ans.wav"));
            // A missing recording gives one message with its full path.
            Assert.Equal($"Файл {PathOf("7_t2_ans.wav")} не найден", KimToEKim.convertToEKim(KimOf(7), ref variant, folder).Single());
            File.Delete(PathOf("7.pdf"));
            // With the PDF also missing there is still a single message, and it names the PDF.
            Assert.Equal($"Файл {PathOf("7.pdf")} не найден", KimToEKim.convertToEKim(KimOf(7), ref variant, folder).Single());
        }

        [Fact]
        public void EKimSavesLoadsAndRemovesVariants()
        {
            var ekim = EKimOf(1, 2);
            // ToString joins the variant codes with ", ".
            Assert.Equal("1, 2", ekim.ToString());
            Assert.Empty(ekim.Save(PathOf("e.kim")));
            var back = new EKim();
            Assert.Empty(back.Load(PathOf("e.kim")));
            Assert.Equal(ekim.Variant[1].PdfFile, back.Variant[1].PdfFile);
            back.RemoveVariant(1);
            // RemoveVariant(1) drops the variant whose code is 1, not the one at index 1, leaving
            // "2".
            Assert.Equal("2", back.ToString());
            Assert.Contains("не найден", new EKim().Load(PathOf("none.kim")).Single());
        }

        [Fact]
        public void CsvListLoadsTenFieldRowsWithGoodKimNumbers()
        {
            // The row with BadKim fails the check digit, and the last row has only nine fields;
            // only the first two rows are kept.
            var csv = Csv(Row(Kim1, 1, 77), Row(Kim2, 2, 50), Row(BadKim, 3, 77), "0;25;260601;" + Kim1 + ";x;;;;0001");
            Assert.Equal(2, csv.GetRecordsCount());
            // Loading the folder again returns the two messages for the rows it rejects.
            Assert.Equal(2, csv.Load(PathOf("csv")).Count);

            // Saving into a folder that does not exist yet still succeeds, and the copy holds only
            // the kept rows.
            Assert.Empty(csv.Save(PathOf("saved", "copy.csv")));
            var copy = new CsvList();
            Assert.Empty(copy.Load(PathOf("saved")));
            Assert.Equal(new[] { Kim1, Kim2 }, copy.records.Select(r => r.KimNo));
            Assert.Equal(new[] { PathOf("saved", "copy.csv") }, copy.GetFilesList());

            // GetDatesToSubjectList takes a subject and a region.
            Assert.Equal(new[] { Day }, csv.GetDatesToSubjectList(25, 77));
            Assert.Equal(new[] { Day }, csv.GetDatesList(new List<int> { 1, 2 }));
            Assert.Equal(new[] { 25 }, csv.GetSubjectsList(new List<int> { 1, 2 }));
            Assert.Equal(new[] { 1 }, csv.GetVariantList(25, 77, Day));
            // GetRegions gives the codes in ascending order, while GetRegionsList on the next line
            // keeps record order, 77 before 50.
            Assert.Equal(new[] { 50, 77 }, csv.GetRegions());
            Assert.Equal(new[] { 77, 50 }, csv.GetRegionsList(new List<DateTime> { Day }, new List<int> { 25 }));
            // GetKimToVariant takes a variant and a region; variant 2 is bound only in region 50.
            Assert.Equal(Kim2, csv.GetKimToVariant(2, 50).Single().KimNo);
            Assert.Empty(csv.GetKimToVariant(2, 77));
            // An empty string means date, subject and variant are all bound; a missing variant
            // gives a message instead.
            Assert.Equal("", csv.GetAnyForDateSubjectVariant(Day, 25, 1));
            Assert.StartsWith("В связках не найден", csv.GetAnyForDateSubjectVariant(Day, 25, 9));
            Assert.Empty(csv.CheckKimNombers());
            // CheckKimNombers rechecks the records already held, so an edited KIM number is
            // reported.
            csv.records[0].KimNo = BadKim;
            Assert.Contains(BadKim, csv.CheckKimNombers().Single());
            Assert.Equal("Не найдено ни одного CSV файла", new CsvList().Load(Directory.CreateDirectory(PathOf("no-csv")).FullName).Single());

            // A header row and a row with a letter in a number field are reported; the folder may be relative.
            File.WriteAllLines(PathOf("csv", "bindings.csv"), new[] { "Экз;Предмет;Дата;КИМ;ШК;;;;Вариант;Регион", Row(Kim1, 1, 77), "x" + Row(Kim2, 2, 77) });
            var withHeader = new CsvList();
            // The folder is given relative to the current directory.
            var errors = InDir(() => withHeader.Load("csv"));
            Assert.Equal(2, errors.Count);
            // The header row fails the check-digit test, and the row with a letter fails the
            // field-format test; only the Kim1 row is loaded.
            Assert.Contains("контрольной суммы", errors[0]);
            Assert.Contains("формат поля", errors[1]);
            Assert.Equal(Kim1, withHeader.records.Single().KimNo);
        }

        [Fact]
        public void TypographyOrdersLoadSaveAndAnswerQueries()
        {
            var typography = Typography(Kim1, Kim2);
            // One order file counts as one record although it binds two KIM numbers.
            Assert.Equal(1, typography.GetRecordsCount());
            Assert.Equal(new[] { PathOf("orders", "order.xml") }, typography.GetFilesList());
            Assert.Equal(new[] { 77 }, typography.GetRegions());
            Assert.Equal(new[] { Day }, typography.GetDatesToSubjectList(25, 77));
            Assert.Equal(new[] { 25 }, typography.GetSubjectsList(new List<int> { 2 }));
            Assert.Equal(new[] { 1, 2 }, typography.GetVariantList(25, 77, Day));
            var binding = typography.GetKimToVariant(2, 77).Single();
            Assert.Equal((Kim2, 2), (binding.KimNo, binding.VariantCode));
            // The blanks keep their listed order, B2 before B1, not the order of NumInSet.
            Assert.Equal(new[] { "B2", "B1" }, binding.Blanks.Select(b => b.Number));
            Assert.Equal("", typography.GetAnyForDateSubjectVariant(Day, 25, 1));
            Assert.Equal("В связках не найден вариант 9.", typography.GetAnyForDateSubjectVariant(Day, 25, 9));
            // A date with no exam gives a different message than a missing variant on a bound
            // date.
            Assert.StartsWith("В связках не найдена дата экзамена", typography.GetAnyForDateSubjectVariant(Day.AddDays(1), 25, 1));
            typography.OrderList[0].examTechnologyCode[0].exam.Add(new Exam { SubjectCode = 29, ExamDate = Day.ToString("yyyy.MM.dd"), regions = { new Region { Code = 77 } } });
            // The added subject 29 exam has a date but no sets, so variant 1 is reported as
            // missing.
            Assert.Equal("В связках не найден вариант 1.", typography.GetAnyForDateSubjectVariant(Day, 29, 1));
            Assert.Empty(typography.CheckKimNombers());
            Assert.Contains(BadKim, Typography(BadKim).CheckKimNombers().Single());
            // The empty number and "x" are each reported, while Kim1 passes: two messages.
            Assert.Equal(2, Typography("", Kim1, "x").CheckKimNombers().Count);
            Assert.Equal("Не найдено ни одного XML файла.", new typographyCypher().Load(Directory.CreateDirectory(PathOf("no-xml")).FullName).Single());
        }

        [Fact]
        public void EKimAesPacksAgainstCsvAndTypographyBindings_AndUnpacks()
        {
            var ekim = EKimOf(1, 2);
            // The same packing steps run once with CSV bindings and once with typography bindings.
            foreach (IVariableEncriptionInformation bindings in new IVariableEncriptionInformation[] { Csv(Row(Kim1, 1, 77), Row(Kim2, 2, 77)), Typography(Kim1, Kim2) })
            {
                var packed = new EKimAES();
                Assert.Empty(packed.Encript(ekim, bindings, 77, "Информатика"));
                // The package binds the KIM numbers in the same order as the bindings list them.
                Assert.Equal(new[] { Kim1, Kim2 }, packed.kimAes.KimToVariant.Select(k => k.KimNo));
                Assert.Empty(packed.Save(PathOf("e.aes")));

                // The reading side gets the packer's privateKey in its constructor, which Decrypt
                // needs.
                var loaded = new EKimAES(packed.privateKey);
                Assert.Empty(loaded.Load(PathOf("e.aes")));
                var back = new EKim();
                Assert.Empty(loaded.Decrypt(ref back));
                Assert.Equal("1, 2", back.ToString());
                Assert.Equal(ekim.Variant[0].PdfFile, back.Variant[0].PdfFile);

                // Flipping the low bit of the first encrypted byte makes Decrypt return the
                // checksum message instead of throwing.
                loaded.kimAes.aesEncriptedData[0] ^= 1;
                Assert.Equal("Не верная контрольная сумма.", loaded.Decrypt(ref back).Single());
            }
            // A null eKim and null bindings give three messages.
            Assert.Equal(3, new EKimAES().Encript(null, null, 0, "").Count);
            Assert.StartsWith("Не верное значение параметра region", new EKimAES().Encript(ekim, new CsvList(), 93, "").Single());
            // No binding has region 5, so there are no variants to pack.
            Assert.Equal("Нет вариантов для КИМ", new EKimAES().Encript(ekim, Csv(Row(Kim1, 1, 77), Row(Kim2, 2, 23)), 5, "Информатика").Single());
            EKim none = null;
            Assert.Equal("Не верный параметр", new EKimAES().Decrypt(ref none).Single());
            var aes = new AesHelper();
            aes.GenerateKey();
            Assert.Equal(new byte[] { 1, 2, 3 }, aes.Decrypt(aes.Encrypt(new byte[] { 1, 2, 3 })));
            // A two-byte file is not a readable package, so Load returns a read-error message.
            File.WriteAllBytes(PathOf("empty.aes"), new byte[] { 8, 1 });
            Assert.StartsWith("Ошибка чтения файла", new EKimAES().Load(PathOf("empty.aes")).Single());
        }

        [Fact]
        public void EKimRsaPacksAndUnpacks()
        {
            var ekim = EKimOf(1, 2);
            var packed = new EKimRSA();
            Assert.Empty(packed.Encript(ekim, Csv(Row(Kim1, 1, 77), Row(Kim2, 2, 77)), 77));
            Assert.Empty(packed.Save(PathOf("e.rsa")));

            // The private key is copied from the packer onto a new object before loading.
            var loaded = new EKimRSA { PrivateKey = packed.PrivateKey };
            Assert.Empty(loaded.Load(PathOf("e.rsa")));
            Assert.Equal(new[] { Kim1, Kim2 }, loaded.kimRsa.KimToVariant.Select(k => k.KimNo));
            var back = new EKim();
            Assert.Empty(loaded.Decript(ref back));
            Assert.Equal(ekim.Variant[1].Tasks[1].Preparations[0].AudioFile, back.Variant[1].Tasks[1].Preparations[0].AudioFile);

            // Without the private key the package is not read, and the call says so.
            var keyless = new EKimRSA();
            Assert.Empty(keyless.Load(PathOf("e.rsa")));
            // Without the key Load still succeeds, and Decript returns one message.
            Assert.Single(keyless.Decript(ref back));
            var rsa = new RsaHelper();
            Assert.Equal(new byte[] { 1, 2, 3 }, rsa.Decript(rsa.Encript(new byte[] { 1, 2, 3 })));

            // As with AES, a flipped bit in the encrypted data gives the checksum message.
            loaded.kimRsa.encriptedData[0] ^= 1;
            Assert.Equal("Не верная контрольная сумма.", loaded.Decript(ref back).Single());
            // Null eKim and null bindings give two messages here, against three from EKimAES.
            Assert.Equal(2, new EKimRSA().Encript(null, null, 77).Count);
            Assert.Contains("не найден", new EKimRSA().Load(PathOf("none.rsa")).Single());
        }

        [Fact]
        public void PureSerializerRoundTripsSerializableObjectsOnly()
        {
            var ekim = EKimOf(3);
            PureSerializer.SaveFile(PathOf("e.bin"), ekim);
            Assert.Equal(ekim.Variant[0].PdfFile, PureSerializer.LoadFile<EKim>(PathOf("e.bin")).Variant[0].PdfFile);
            // The Serializer and Deserializer extension methods round-trip the object through
            // bytes.
            Assert.Equal("3", ekim.Serializer().Deserializer<EKim>().ToString());
            // Empty bytes deserialize to null rather than throwing.
            Assert.Null(PureSerializer.Deserializer<EKim>(new byte[0]));
            // A type without [Serializable] makes both serializing and saving throw
            // ApplicationException.
            Assert.Contains("не помечен как Сериализуемый", Assert.Throws<ApplicationException>(() => new CsvList().Serializer()).Message);
            Assert.Contains("не помечен как Сериализуемый", Assert.Throws<ApplicationException>(() => PureSerializer.SaveFile(PathOf("x.bin"), new CsvList())).Message);
            Assert.StartsWith("Ошибка чтения файла", Assert.Throws<ApplicationException>(() => PureSerializer.LoadFile<EKim>(PathOf("none.bin"))).Message);

            // A file holding another kind of object is refused before any of it is built.
            PureSerializer.SaveFile(PathOf("other.bin"), new Other());
            Assert.Throws<ApplicationException>(() => PureSerializer.LoadFile<EKim>(PathOf("other.bin")));
            // Built is still false, so Other's OnDeserialized callback never ran before the
            // refusal.
            Assert.False(Other.Built);
        }

        [Serializable]
        private class Other
        {
            /// <summary>
            /// Static, so the flag is not part of the serialized data and is set only if
            /// deserialization of an Other completes.
            /// </summary>
            public static bool Built;
            [System.Runtime.Serialization.OnDeserialized]
            private void OnBuilt(System.Runtime.Serialization.StreamingContext context) => Built = true;
        }
    }
}
