/*
 * Loads typography order files from a directory and all its subdirectories into OrderList. Each
 * file is an XML tree of Order, ExamTechnologyCode, Exam, Region, Set and Blank. The class then
 * answers queries over that tree: which subjects, dates, regions and variants occur, which KIM
 * numbers belong to a variant in a region, and whether a KIM number's check digit is valid. Load
 * must run first; every query walks the whole nested structure and returns distinct values in the
 * order first met, with GetRegions also sorting its result. The XML attributes on the data classes
 * fix the element and attribute names in the files.
 */
using ZenneTra.Rsa;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenneTra
{
    /// <summary>
    /// Blank is the leaf of the tree: a blank number and its position in the set, both stored as
    /// XML attributes. The numbered ProtoMember tags fix its protobuf layout, and because it is
    /// declared in this assembly, KnownTypesBinder accepts it when KimToVariant lists are
    /// deserialized.
    /// </summary>
    [Serializable]
    [ProtoBuf.ProtoContract]
    public class Blank
    {
        /// <summary>
        /// Порядковый номер бланка в комплекте
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        [System.Xml.Serialization.XmlAttributeAttribute("NumInSet")]
        public int NumInSet { get; set; }

        /// <summary>
        /// Номер бланка
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(2)]
        [System.Xml.Serialization.XmlAttributeAttribute("Number")]
        public string Number { get; set; }

        /// <summary>
        /// With these defaults, a blank whose attributes are missing from the file gets position 0
        /// and an empty number rather than null.
        /// </summary>
        public Blank()
        {
            NumInSet = 0;
            Number = string.Empty;
        }
    }

    /// <summary>
    /// Класс сущьности хранения информации о экзамене
    /// </summary>
    [Serializable]
    public class Exam
    {
        /// <summary>
        /// Код пердмета
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("SubjectCode")]
        public int SubjectCode { get; set; }

        /// <summary>
        /// Дата экзамена
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("ExamDate")]
        public string ExamDate { get; set; }

        /// <summary>
        /// Тип экзамена
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("ExamType")]
        public int ExamType { get; set; }

        /// <summary>
        /// ПАрдллельный экзамен
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("ParallelCode")]
        public int ParallelCode { get; set; }

        /// <summary>
        /// Наименование предмета
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("SubjectName")]
        public string SubjectName { get; set; }

        /// <summary>
        /// Код зоны
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("ZoneCode")]
        public int ZoneCode { get; set; }

        /// <summary>
        /// Регионы (keyValue списоки наборов)
        /// </summary>
        public List<Region> regions { get; set; }

        /// <summary>
        /// XmlSerializer creates the object with this constructor and then fills its properties.
        /// Every list therefore starts empty and non-null, elements absent from the file leave it
        /// empty, and the query loops can iterate without null checks.
        /// </summary>
        public Exam()
        {
            SubjectCode = 0;
            ExamType = 0;
            ParallelCode = 0;
            ZoneCode = 0;
            SubjectName = string.Empty;
            ExamDate = string.Empty;
            // regions has no XmlElement attribute, so it is read from a wrapper element named
            // regions holding Region children. The other lists here have no wrapper: their items
            // appear directly as repeated elements.
            regions = new List<Region>();
        }
    }

    /// <summary>
    /// Код ТТ
    /// </summary>
    [Serializable]
    public class ExamTechnologyCode
    {
        /// <summary>
        /// Код ТТ
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("code")]
        public int Code { get; set; }

        /// <summary>
        /// Информация о экзамене
        /// </summary>
        [System.Xml.Serialization.XmlElement("Exam")]
        public List<Exam> exam { get; set; }

        public ExamTechnologyCode()
        {
            Code = 0;
            // Exam items appear as repeated Exam elements directly inside ExamTechnologyCode.
            exam = new List<Exam>();
        }
    }

    /// <summary>
    /// Заказ
    /// </summary>
    [Serializable]
    public class Order
    {
        /// <summary>
        /// Код заказа
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("PressOrderID")]
        public int PressOrderID { get; set; }

        /// <summary>
        /// Код типа экзамена
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("TestTypeCode")]
        public int TestTypeCode { get; set; }

        /// <summary>
        /// Код ТТ
        /// </summary>
        [System.Xml.Serialization.XmlElement("ExamTechnologyCode")]
        public List<ExamTechnologyCode> examTechnologyCode { get; set; }

        public Order()
        {
            PressOrderID = 0;
            TestTypeCode = 0;
            // ExamTechnologyCode items appear as repeated elements directly inside Order.
            examTechnologyCode = new List<ExamTechnologyCode>();
        }
    }

    /// <summary>
    /// Регион
    /// </summary>
    [Serializable]
    public class Region
    {
        /// <summary>
        /// Код региона
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("code")]
        public int Code { get; set; }

        /// <summary>
        /// Наименование региона
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Информация о наборе
        /// </summary>
        [System.Xml.Serialization.XmlElement("Set")]
        public List<Set> Set { get; set; }

        public Region()
        {
            Code = 0;
            Name = string.Empty;
            // Sets appear as repeated Set elements directly inside Region.
            this.Set = new List<Set>();
        }
    }

    /// <summary>
    /// Информация о наборе КИМ
    /// </summary>
    [Serializable]
    public class Set
    {
        /// <summary>
        /// Номер КИМ
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Number")]
        public string Number { get; set; }

        /// <summary>
        /// Код варианта
        /// </summary>
        [System.Xml.Serialization.XmlAttributeAttribute("Variant")]
        public int Variant { get; set; }

        /// <summary>
        /// Номер BP
        /// </summary>
        [System.Xml.Serialization.XmlElement("Blank")]
        public List<Blank> Blank { get; set; }

        public Set()
        {
            Number = string.Empty;
            Variant = 0;
            // Blanks appear as repeated Blank elements directly inside Set.
            this.Blank = new List<Blank>();
        }
    }

    /// <summary>
    /// Типографский класс шифрования. Объект хранения всех свяхок. На входе даьбы формат xml.типографии, на выходе словарь связок
    /// </summary>
    public class typographyCypher : IVariableEncriptionInformation
    {
        /// <summary>
        /// Информация о заказе
        /// </summary>
        public Order Order { get; set; }

        /// <summary>
        /// Информация о заказах
        /// </summary>
        public List<Order> OrderList { get; set; }

        /// <summary>
        /// Формат даты
        /// </summary>
        private string exam_Date_Format = "yyyy.MM.dd";

        /// <summary>
        /// Формат фала
        /// </summary>
        private string file_Format = ".xml";

        /// <summary>
        /// Коллекция каталогов
        /// </summary>
        private List<string> subDirsTree = new List<string>();

        /// <summary>
        ///  Коллекция файлов найденных в каталоге и подкаталогах
        /// </summary>
        private List<string> filesNames = new List<string>();

        /// <summary>
        /// Конструктор
        /// </summary>
        public typographyCypher()
        {
            // OrderList gets one Order per XML file read by Load and is never cleared, so repeated
            // Load calls keep adding to it.
            OrderList = new List<Order>();
        }

        /// <summary>
        /// Загрузка xml в объект
        /// </summary>
        /// <param name="path">путь к xml</param>
        /// <returns>объект класа Order</returns>
        private Order LoadOrder(string path)
        {
            // Reads one file and sets Order to its content, so after Load, Order holds the last
            // file read, which is what Save writes. XML errors are not caught here or in Load and
            // reach the caller.
            using (FileStream fs = File.OpenRead(path))
            {
                byte[] data = new byte[(int)fs.Length];
                fs.Read(data, 0, data.Length);
                this.Order = XmlSerializeHelper.Deserialize<Order>(data);

                // Закрыть файл
                fs.Flush();
                fs.Close();
            }
            return this.Order;
        }

        /// <summary>
        /// загрузка данных из xml файла
        /// </summary>
        /// <param name="path">путь к файлу xml</param>
        /// <returns>список ошибок выполнения операции (при успешном выполнении список будет пустым)</returns>
        public List<string> Load(string path)
        {
            // res ends up holding either one error message or nothing on success; a null or empty
            // path returns an error without touching the disk.
            List<string> res;

            // проверка входных данных на корректность
            if (path == null || path == string.Empty) res = new List<string> { "Петь к дирректории с XML файлами задан не верно.", };
            else
            {
                // добавление корневой папки в коллекцию подпапок и запуск поиска файлов
                subDirsTree.Add(path);
                //поиск всех уровней вложенных подпапок
                DirectoryRecursionScan(path);

                // сбор всех файлов по найденым подкаталогам
                filesNames = new List<string>();
                // subDirsTree holds the root plus every descendant directory found by
                // DirectoryRecursionScan. It is a field that Load never clears, so a second Load
                // adds the same directories again. A file is kept when its full path contains
                // ".xml" anywhere, so orders.xml.bak, or any file inside a folder named a.xml,
                // also passes.
                foreach (string subDir in subDirsTree)
                {
                    // сбор имён всех файлов в каталоге и последующее добавление к общей коллекции
                    filesNames.AddRange(Directory.GetFiles(subDir)
                                                 .Where(r => r.Contains(file_Format))
                                                 .ToList());

                }//end foreach

                // Only when no file matched at all is this error returned; otherwise every matched
                // file is read.
                if (filesNames.Count == 0) res = new List<string> { "Не найдено ни одного XML файла.", };
                else
                {
                    // чтение каждого файла, парсинг и добавление в коллекцию
                    foreach (string file in filesNames)
                    {
                        // если файл был удалён
                        if (!File.Exists(file))
                        {
                            // A file that disappeared after listing stops the loop with this
                            // error, and orders already read stay in OrderList.
                            return new List<string> { string.Format("Файл {0} не найденн", file), };
                        }

                        // добавоение сделки в коллекцию
                        OrderList.Add(LoadOrder(file));
                    }//end foreach
                    // An empty list signals that every matched file was parsed and added.
                    res = new List<string>();
                }
            }
            return res;
        }

        /// <summary>
        /// Получить количество экзаменов
        /// </summary>
        /// <returns>Тотал экзаменов</returns>
        public int GetRecordsCount()
        {
            // Counts loaded orders, one per XML file read, not individual exams.
            return OrderList.Count;
        }

        /// <summary>
        /// Сохранение связки в xml файл
        /// </summary>
        /// <param name="path">путь к файлу</param>
        public void Save(string path)
        {
            // Only the Order from the last file read is written, not the whole OrderList;
            // File.WriteAllBytes replaces any existing file.
            byte[] bytes = XmlSerializeHelper.Serialize(this.Order);
            File.WriteAllBytes(path, bytes);
        }

        /// <summary>
        /// Рекурсивное добавление всех каталогов в коллекцию каталогов
        /// </summary>
        /// <param name="path">путь к корневой папке</param>
        private void DirectoryRecursionScan(string path)
        {
            // получения подлиста всех каталогов по корневому каталоогу
            List<string> subDirs = Directory.GetDirectories(path).ToList();

            // добавление найденных подкаталаогв в общий список
            subDirsTree.AddRange(subDirs);

            // рекурсивный вызов функции для каждой подпапки
            foreach (string subDir in subDirs)
            {
                // Each level's subdirectories are added to subDirsTree before recursing into them.
                // GetDirectories throws if a directory cannot be listed, and that exception leaves
                // Load.
                DirectoryRecursionScan(subDir);
            }
        }

        /// <summary>
        /// Получение списка дат по предмету
        /// </summary>
        /// <param name="subject">код предмета</param>
        /// <param name="region">регион</param>
        /// <returns>лист дат к предмеиу и региону</returns>
        public List<DateTime> GetDatesToSubjectList(int subject, int region)
        {
            // Dates come from exams with the given subject that list a region with the given code.
            List<DateTime> res = new List<DateTime>();

            // примечание: экзамены проходят в регионах, используя ТТ, каждый ТТ поддерживает несколько экзаменов

            // по заказу
            foreach (Order order in OrderList)
            {
                // по ТТ
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    // простой случай - перебираю все экзамены (простая коллекция), фильтрую по предмету
                    foreach (Exam exam in technologyCode.exam.Where(r => r.SubjectCode == subject))
                    {
                        // так же фильтрую по региону
                        if (exam.regions.FirstOrDefault(r => r.Code == region) != null)
                        {
                            // добавление результата в выходной список.
                            if (!res.Contains(DateTime.Parse(exam.ExamDate))) 
                            {
                                // ExamDate is parsed with DateTime.Parse under the current
                                // culture, so a value it cannot read throws FormatException; equal
                                // dates are kept once.
                                res.Add(DateTime.Parse(exam.ExamDate));
                            }
                            
                        }
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Получить список уникальных кодов предметов
        /// </summary>
        /// <param name="variant">вариант</param>
        /// <returns>список уникальных кодов предметов</returns>
        public List<int> GetSubjectsList(List<int> variant)
        {
            // Regions are not filtered here: every region and set of every exam is scanned.
            List<int> res = new List<int>();

            // примечание: экзамены проходят в регионах, используя ТТ, каждый ТТ поддерживает несколько экзаменов

            // по заказу
            foreach (Order order in OrderList)
            {
                // по ТТ
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    // простой случай - перебираю все экзамены (простая коллекция), фильтрую по предмету
                    foreach (Exam exam in technologyCode.exam)
                    {
                        // фильтрую по региону
                        foreach (Region region in exam.regions)
                        {
                            // фильтрую по варианту
                            foreach (Set set in region.Set)
                            {
                                // A subject is added when any of its sets has a variant code
                                // contained in variant, and only once. For variant = {5, 7}, an
                                // exam with subject 2 whose sets include variant 7 adds 2 a single
                                // time, however many such sets exist.
                                if (variant.Contains(set.Variant) && !res.Contains(exam.SubjectCode) )
                                {
                                    res.Add(exam.SubjectCode);
                                }
                            }// конец прохода по варианту
                        }// конец прохода по региону
                    }// конец прохода по экзаменам
                }// конец прохода по ТТ
            }// конец прохода по заказу
            return res;
        }

        /// <summary>
        /// Получить список вариантов
        /// </summary>
        /// <param name="subject">предмет</param>
        /// <param name="region">регион</param>
        /// <param name="date">дата экзамена</param>
        /// <returns>список вариантов к экзамену с фильтрами</returns>
        public List<int> GetVariantList(int subject, int region, DateTime date)
        {
            // Exams match when their ExamDate string equals date formatted as yyyy.MM.dd and their
            // subject matches, so a date written in the file in any other form never matches.
            // Within those exams, only regions with the given code contribute.
            List<int> res = new List<int>();

            // примечание: экзамены проходят в регионах, используя ТТ, каждый ТТ поддерживает несколько экзаменов

            // по заказу
            foreach (Order order in OrderList)
            {
                // по ТТ
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    // простой случай - перебираю все экзамены (простая коллекция), фильтрую по предмету
                    foreach (Exam exam in technologyCode.exam.Where(r => string.Compare(r.ExamDate, date.ToString(exam_Date_Format)) == 0 && r.SubjectCode == subject).ToList())
                    {
                        // фильтрую по региону
                        foreach (Region r2 in exam.regions.Where(r => r.Code == region).ToList())
                        {
                            foreach (Set set in r2.Set)
                            {
                                // Variant codes are collected once each, in the order their sets
                                // appear.
                                if (!res.Contains(set.Variant))
                                {
                                    res.Add(set.Variant);
                                }
                            }
                        }// конец прохода по региону
                    }// конец прохода по экзаменам
                }// конец прохода по ТТ
            }// конец прохода по заказу
            return res;
        }

        /// <summary>
        /// Получить список регионов
        /// </summary>
        /// <returns>список уникальных регионов по коллекции</returns>
        public List<int> GetRegions()
        {
            // Region codes are collected from every exam regardless of subject or date.
            List<int> res = new List<int>();
            foreach (Order order in OrderList)
            {
                // по ТТ
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    foreach (Exam exam2 in technologyCode.exam)
                    {
                        foreach (Region re in exam2.regions)
                        {
                            if (!res.Contains(re.Code))
                            {
                                res.Add(re.Code);
                            }
                        }//  конец прохода по регионам
                    }// конец прохода по экзаменам
                }// конец прохода по ТТ
            }// конец прохода по сделкам
            // Codes are deduplicated during the scan and then sorted ascending.
            return res.OrderBy(r => r).ToList();
        }

        /// <summary>
        /// Получить список соответствия номера КИМ к варианту
        /// </summary>
        /// <param name="variant">вариант</param>
        /// <param name="region">регион</param>
        /// <returns>коллекция информации о КИМ</returns>
        public List<KimToVariant> GetKimToVariant(int variant, int region)
        {
            // For each set whose region code and variant both match, a KimToVariant is built from
            // the set's KIM number and variant code.
            List<KimToVariant> res = new List<KimToVariant>();

            foreach (Order order in OrderList)
            {
                // по ТТ
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    // простой случай - перебираю все экзамены (простая коллекция), фильтрую по предмету
                    foreach (Exam exam in technologyCode.exam)
                    {
                        // фильтрую по региону
                        foreach (Region re in exam.regions)
                        {
                            if (re.Code == region)
                            {
                                foreach (Set set in re.Set)
                                {
                                    if (set.Variant == variant)
                                    {
                                        var kim = new KimToVariant()
                                        {
                                            KimNo = set.Number,
                                            VariantCode = set.Variant,
                                        };
                                        // The set's Blank objects are added themselves, so the
                                        // result shares those instances with OrderList.
                                        kim.Blanks.AddRange(set.Blank);
                                        // Whether a repeated set is skipped depends on the
                                        // equality KimToVariant uses for Contains.
                                        if (!res.Contains(kim))
                                        {
                                            res.Add(kim);
                                        }
                                    }

                                }
                            }// конец прохода по региону
                        }// конец прохода по экзаменам
                    }// конец прохода по экзаменам
                }// конец прохода по ТТ
            }// конец прохода по заказам
            return res;
        }

        /// <summary>
        /// Функция пооиска входных данных по предмету, варианту и датак экзамена.
        /// </summary>
        /// <param name="examDate">дата экзамена</param>
        /// <param name="subjectCode">код предмета</param>
        /// <param name="variantCode">код варианта</param>
        /// <returns>строка ошибки</returns>
        public string GetAnyForDateSubjectVariant(DateTime examDate, int subjectCode, int variantCode)
        {
            // Returns an empty string when the date, subject and variant all occur together,
            // otherwise one message. Later checks overwrite earlier ones, so a missing date
            // outranks a missing subject, which outranks a missing variant.
            string res = string.Empty;

            // инициализация выходных списков
            List<Set> variantSets = new List<Set>();
            List<Exam> dateSubjectExams = new List<Exam>();
            List<Exam> dateExams = new List<Exam>();
            List<Exam> subjectExams = new List<Exam>();

            foreach (Order order in OrderList)
            {
                // Within each technology code, exams matching both date and subject are collected,
                // along with their sets of the requested variant in any region. Only technology
                // codes with no such exam contribute to the date-only and subject-only lists.
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    // запрос поиска по дате и коду предмета
                    List<Exam> foundExams = technologyCode.exam.Where(r => string.Compare(r.ExamDate, examDate.ToString("yyyy.MM.dd")) == 0
                                                && r.SubjectCode == subjectCode).ToList();

                    // возможно поиск удался (если список не пуст)
                    if (foundExams.Count > 0)
                    {
                        dateSubjectExams.AddRange(foundExams);

                        // поиск по вариантам
                        foreach (Exam exam in foundExams)
                        {
                            foreach (Region region in exam.regions)
                            {
                                // пока не нашёл ничего, перебираю дальше
                                List<Set> foundSets = region.Set.Where(r => r.Variant == variantCode).ToList();
                                if (foundSets.Count > 0)
                                {
                                    // Sets of the requested variant are kept from every region of
                                    // a matching exam, since region is not part of this check.
                                    variantSets.AddRange(foundSets);
                                }
                            }// конец прохода по региону
                        }// конец прохода по вариантам
                    }

                    else // а вдруг запрос просто по дате
                    {
                        // поиск по дате
                        dateExams.AddRange(technologyCode.exam.Where(r => string.Compare(r.ExamDate, examDate.ToString("yyyy.MM.dd")) == 0).ToList());

                        // а вдруг запрос просто по предмету
                        subjectExams.AddRange(technologyCode.exam.Where(r => r.SubjectCode == subjectCode).ToList());
                    }
                }// конец прохдоа по ТТ
            }// конец прохода по сделкам

            // готовим информацию об ошибках
            if (variantSets.Count == 0) res = string.Format("В связках не найден вариант {0}.", variantCode);
            // The date and subject messages are considered only when the two never matched
            // together. Example: the date and the subject each occur, but never in the same
            // technology code. Then dateSubjectExams is empty while dateExams and subjectExams are
            // not, so the variant message from above stays as the result.
            if (dateSubjectExams.Count == 0)
            {
                if (subjectExams.Count == 0) res = string.Format("В связках не найден код предмета {0}.", subjectCode);
                // {0:D} formats examDate with the current culture's long date pattern.
                if (dateExams.Count == 0) res = string.Format("В связках не найдена дата экзамена {0:D}.", examDate);
            }
            return res;
        }

        /// <summary>
        /// Получить список файлов xml
        /// </summary>
        /// <returns>полный путь файлов xml</returns>
        public List<string> GetFilesList()
        {
            // Returns the list itself rather than a copy; it is empty until Load has run.
            return filesNames;
        }

        /// <summary>
        /// Процедура  провки номеров бланков
        /// </summary>
        /// <returns>Список ошибок</returns>
        public List<string> CheckKimNombers()
        {
            // Every set number in every order is checked with CheckCRC, and each failure adds one
            // message, so a number repeated in several sets is reported each time.
            List<string> res = new List<string>();
            foreach (Order order in OrderList)
            {
                // по ТТ
                foreach (ExamTechnologyCode technologyCode in order.examTechnologyCode)
                {
                    // простой случай - перебираю все экзамены (простая коллекция), фильтрую по предмету
                    foreach (Exam exam in technologyCode.exam)
                    {
                        // фильтрую по региону
                        foreach (Region region in exam.regions)
                        {
                            // фильтрую по варианту
                            foreach (Set set in region.Set)
                            {
                                if (!CheckCRC(set.Number))
                                {
                                    res.Add("Ошибка неверный номер КИМ: " + set.Number);
                                }
                            }// конец прохода по варианту
                        }// конец прохода по региону
                    }// конец прохода по экзаменам
                }// конец прохода по ТТ
            }// конец прохода по заказу

            return res;
        }

        /// <summary>
        /// Получить бар-код бланка или разворота для обвязки
        /// </summary>
        /// <returns>номер барк-кода</returns>
        public string GetBarCodeForBlank()
        {
            return string.Empty;
        }

        /// <summary>
        /// Проверка конторльной суммы номера бланка
        /// </summary>
        /// <param name="kimNo">номер КИМ</param>
        /// <returns>результат проверки</returns>
        public bool CheckCRC(string kimNo)
        {
            // перевожу строковый номер в массив интов
            int[] kimNoToInt = new int[8];
            int number;
            // A number that is empty, non-numeric or outside the int range fails at once.
            if (!int.TryParse(kimNo, out number)) return false;
            // Digits are taken from the right: kimNoToInt[0] is the units digit and kimNoToInt[7]
            // the eighth from the right. Digits beyond the eighth are ignored, and shorter numbers
            // count as if padded with leading zeros.
            for (int i = 0; i < kimNoToInt.Length; i++)
                kimNoToInt[i] = (int)Math.Truncate(number / Math.Pow(10, i) % 10);

            // считаю контрольную сумму по четным итерациям в 3 раза больше чем по нечетным
            int sum = kimNoToInt[2] + kimNoToInt[4] + kimNoToInt[6] + 3 * (kimNoToInt[1] + kimNoToInt[3] + kimNoToInt[5] + kimNoToInt[7]);

            // контр сумма нацело делится на 10 (дальше плщшка)
            int roundedSum = sum;
            while (roundedSum % 10 > 0) roundedSum++;

            // The units digit is the check digit. Digits in positions 2, 4 and 6 count once, those
            // in 1, 3, 5 and 7 count three times, and the check digit must equal the amount that
            // raises this sum to the next multiple of ten. For 12345670 the sum is 6+4+2 +
            // 3×(7+5+3+1) = 60, already a multiple of ten, so the check digit must be 0 and the
            // number passes. For 42 the sum is 3×4 = 12, which needs 8, so it fails.
            return kimNoToInt[0] == (roundedSum - sum);
        }
    }
}
