/*
 * Reads exam packs and participant files stored as protobuf on disk and turns them into ITaskFile
 * entries for later processing. The two pack methods parse each given pack path and keep one pack
 * per GUID, the one with the latest ExportTime. They set FileDirectory and Directory on that pack,
 * then build one TaskFile per participant, pointing at a "{GUID}.part9" file in the pack's folder.
 * The path helpers rely on Directory having been set by that parsing step. The other methods read
 * a single participant file to return it, to total its audio length, or to write its expanded
 * answers next to it.
 */
using PartSrvc.Models.Abstract;
using PartSrvc.Models.Entities;
using KimHlp;
using NLog;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace PartSrvc.Provider
{
    public static class ParticipantsProvider
    {
        /// <summary>
        /// Written to only by the per-file catch blocks of the two pack-parsing methods.
        /// </summary>
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// ГИА9. Возвращяет <c>ParticipantOfflineGia9</c> из файла Part9
        /// </summary>
        /// <param name="path">Путь к локальному хранилищу</param>
        public static ParticipantOfflineGia9 GetParticipantOfflineGia9FromFile(string path)
        {
            // Stays null when the file is absent; read or parse errors are not caught here and
            // reach the caller.
            ParticipantOfflineGia9 result = null;
            if (File.Exists(path))
            {
                var bytePackFromFile = File.ReadAllBytes(path);
                result = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineGia9>(bytePackFromFile);
            }
            return result;
        }

        /// <summary>
        /// ИКТ. Возвращяет <c>ParticipantOfflineKoge</c> из файла Part9
        /// </summary>
        /// <param name="path">Путь к локальному хранилищу</param>
        public static ParticipantOfflineKoge GetParticipantOfflineDallelinFromFile(string path)
        {
            // Same contract as the ГИА9 reader: null for a missing file, exceptions from reading
            // or parsing propagate.
            ParticipantOfflineKoge result = null;
            if (File.Exists(path))
            {
                var bytePackFromFile = File.ReadAllBytes(path);
                result = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineKoge>(bytePackFromFile);
            }
            return result;
        }

        public static string GetParticipantOfflineGia9Path(ParticipantDataPackGia9 Pack, ParticipantOfflineGia9 Part)
        {
            // Pack.Directory is filled in only by the pack-parsing methods, so call this after
            // them; a null Directory makes Path.Combine throw. The Guid prints in its default
            // hyphenated form, e.g. "<guid>.part9".
            return Path.Combine(Pack.Directory, $"{Part.GUID}.part9");
        }

        public static string GetParticipantOfflineDallelinPath(ParticipantDataPackKoge Pack, ParticipantOfflineKoge Part)
        {
            // Uses the same ".part9" extension and the same folder layout as the ГИА9 helper, so
            // both kinds of participant file are found beside their pack.
            return Path.Combine(Pack.Directory, $"{Part.GUID}.part9");
        }

        /// <summary>
        /// Очистка некорректных данных
        /// </summary>
        /// <param name="Part">Участник ИС</param>
        /// <returns></returns>
        public static ParticipantOfflineIs ParticipantOfflineNormalization(ParticipantOfflineIs Part)
        {
            // A null participant is returned as null unchanged.
            if (Part != null)
            {
                // Only null becomes "" (an empty string stays as it is), so later code can use
                // these five fields without null checks; other fields are left untouched.
                Part.Surname = string.IsNullOrEmpty(Part.Surname) ? "" : Part.Surname;
                Part.Name = string.IsNullOrEmpty(Part.Name) ? "" : Part.Name;
                Part.Secondname = string.IsNullOrEmpty(Part.Secondname) ? "" : Part.Secondname;
                Part.DocumentSeries = string.IsNullOrEmpty(Part.DocumentSeries) ? "" : Part.DocumentSeries;
                Part.DocumentNumber = string.IsNullOrEmpty(Part.DocumentNumber) ? "" : Part.DocumentNumber;
            }
            return Part;
        }

        /// <summary>
        /// ГИА9. Посчитать суммарную продолжительность записей
        /// </summary>
        /// <param name="path">Путь к локальному хранилищу</param>
        /// <returns></returns>
        public static TimeSpan GetDurationAnswersPart9(string path)
        {
            // Starts at zero, so a missing file or any failure below yields zero or the part of
            // the sum reached so far.
            TimeSpan sumDuration = new TimeSpan();
            if (File.Exists(path))
            {
                try
                {
                    var bytePackFromFile = File.ReadAllBytes(path);
                    var Part9File = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineGia9>(bytePackFromFile);
                    // Throws into the outer catch if Answers is null, which makes the method
                    // return the total gathered up to that point.
                    foreach (var answer in Part9File.Answers)
                    {
                        // Only audio of two bytes or more counts: a null, empty or one-byte array
                        // is skipped. Example: answers of 30 s and 45 s plus one with null
                        // AudioData give 75 s.
                        if (answer.AudioData != null)
                            if (answer.AudioData.Length > 1)
                            {
                                try
                                {
                                    // TimeSpan addition throws OverflowException when the total
                                    // exceeds TimeSpan.MaxValue; the catch drops that single
                                    // answer and keeps the running sum.
                                    sumDuration = sumDuration + answer.AudioLenght;
                                }
                                catch { }
                            }
                    }
                }
                catch (Exception)
                {
                }
            }
            return sumDuration;
        }

        /// <summary>
        /// ГИА9. Расскрытие информации о локально сохраненных пакетах данных
        /// </summary>
        /// <param name="testTypeCode">Тип тестирования ГИА9 и ВПР</param>
        /// <param name="packPath">Список путей расположения файлов "Pack"</param>
        /// <param name="packError">Вывод: Список ошибок обработки файлов "Pack"</param>
        /// <returns>Возврат: Список Task-файлов доступных для многопоточной обработки</returns>
        public static IList<ITaskFile> ParticipantDataPackGia9(int testTypeCode, List<string> packPath, out List<string> packError)
        {
            // ПРИЛОЖЕНИЕ. Список локально сохраненных и обработанных пакетов данных.
            IList<ParticipantDataPackGia9> localP9PackStorage = new List<ParticipantDataPackGia9>();
            // Gets one entry for each pack file that fails to read or parse; the other files are
            // still processed.
            packError = new List<string>();
            foreach (string filePath in packPath)
            {
                // Created before the try so its Name is available to the error message in the
                // catch.
                var fileInfo = new FileInfo(filePath);
                try
                {
                    // Расскрыть пакет данных и установить чистое имя директории 
                    var Pack9 = ProtoBufProvider.ProtoByteArrayToObject<ParticipantDataPackGia9>(File.ReadAllBytes(filePath));
                    // FileDirectory keeps the full pack file path and Directory its folder; the
                    // part paths and the TaskFile fields below are built from them.
                    Pack9.FileDirectory = filePath;
                    Pack9.Directory = Path.GetDirectoryName(filePath);

                    bool itemAdded = false;
                    // The first file that parses is always kept.
                    if (localP9PackStorage.Count == 0) { itemAdded = true; }
                    else
                    {
                        // Фильтрация дубликатов. Если файлы с данным идентификатором уже обработаны
                        if (localP9PackStorage.Count(x => x.GUID == Pack9.GUID) == 0) { itemAdded = true; }
                        else
                        {
                            // Проверка были ли "более старые" файлы, что являютс дубликатами 
                            int dateComapre = DateTime.Compare(
                                localP9PackStorage.First(x => x.GUID == Pack9.GUID).ExportTime,
                                Pack9.ExportTime);
                            // The stored pack is replaced only when the new one has a strictly
                            // later ExportTime; equal or earlier duplicates are dropped. Example:
                            // same GUID with ExportTime T1 < T2 < T3 read in the order T1, T3, T2
                            // leaves only the T3 pack.
                            if (dateComapre < 0) // Замена ранних файлов-дубликатов более поздним файлом
                            {
                                // Удалить запись о дубликате
                                localP9PackStorage.Remove(localP9PackStorage.First(x => x.GUID == Pack9.GUID));
                                // Добавить запись о поздней записи
                                itemAdded = true;
                            }
                        }
                    }
                    // A replacing pack is appended at the end, so the order of the resulting tasks
                    // follows this list, not the order of packPath.
                    if (itemAdded) localP9PackStorage.Add(Pack9);
                }
                catch (Exception e)
                {
                    // Logged with the exception, then summarised for the caller as "(file name)
                    // source, message".
                    logger.Error(e, "ParticipantDataPackProvider.GetImportedParts(). Файл: " + filePath);
                    packError.Add($"({fileInfo.Name}) {e.Source}, {e.Message}");
                }
            }

            // Расскрыть пакеты данных и получить список Частей для проведения экзамена. Формирование Task-пула для обработки экзамена
            IList<ITaskFile> partTasks = new List<ITaskFile>();
            // Packs whose Participants list is null produce no tasks.
            foreach (var localP9PackStorageItem in localP9PackStorage)
            {
                if (localP9PackStorageItem.Participants != null)
                {
                    foreach (var part in localP9PackStorageItem.Participants)
                    {
                        var partPath = GetParticipantOfflineGia9Path(localP9PackStorageItem, part);
                        // Station comes from the pack's SchoolCode, and Ovz from the participant's
                        // OperatingMode.
                        partTasks.Add(new TaskFile()
                        {
                            PackDirectory = localP9PackStorageItem.FileDirectory,
                            PackName = Path.GetFileName(localP9PackStorageItem.FileDirectory),
                            KimNumber = KimResolve.NormalizationKim(part.KimNumber.ToString()),
                            KimVariant = part.KimVariant,
                            PartDirectory = partPath,
                            FullDirectory = partPath,
                            PartName = Path.GetFileName(partPath),
                            Format = ".part9",
                            Station = localP9PackStorageItem.SchoolCode,
                            Ovz = part.OperatingMode,
                            StartExamTime = part.StartExamTime,
                            BarcodeAB = part.KimBarcode,
                            TestType = part.TestType,
                            SubjectCode = localP9PackStorageItem.SubjectCode
                        });
                    }
                }
            }
            return partTasks;
        }

        /// <summary>
        /// Same parsing and latest-ExportTime deduplication as the ГИА9 method, but failures are
        /// only logged and not reported to the caller. Each TaskFile also carries answer counts and
        /// the short answers taken from the participant object inside the pack.
        /// </summary>
        public static IList<ITaskFile> ParticipantDataPackDallelin(List<string> packPath)
        {
            // ПРИЛОЖЕНИЕ. Список локально сохраненных и обработанных пакетов данных.
            IList<ParticipantDataPackKoge> localP9PackStorage = new List<ParticipantDataPackKoge>();

            foreach (string filePath in packPath)
            {
                try
                {
                    // Расскрыть пакет данных и установить чистое имя директории 
                    var Pack9 = ProtoBufProvider.ProtoByteArrayToObject<ParticipantDataPackKoge>(File.ReadAllBytes(filePath));
                    Pack9.FileDirectory = filePath;
                    Pack9.Directory = Path.GetDirectoryName(filePath);

                    bool itemAdded = false;
                    if (localP9PackStorage.Count == 0) { itemAdded = true; }
                    else
                    {
                        // Фильтрация дубликатов. Если файлы с данным идентификатором уже обработаны
                        if (localP9PackStorage.Count(x => x.GUID == Pack9.GUID) == 0) { itemAdded = true; }
                        else
                        {
                            // Проверка были ли "более старые" файлы, что являютс дубликатами 
                            int dateComapre = DateTime.Compare(
                                localP9PackStorage.First(x => x.GUID == Pack9.GUID).ExportTime,
                                Pack9.ExportTime);
                            if (dateComapre < 0) // Замена ранних файлов-дубликатов более поздним файлом
                            {
                                // Удалить запись о дубликате
                                localP9PackStorage.Remove(localP9PackStorage.First(x => x.GUID == Pack9.GUID));
                                // Добавить запись о поздней записи
                                itemAdded = true;
                            }
                        }
                    }
                    if (itemAdded) localP9PackStorage.Add(Pack9);
                }
                catch (Exception e)
                {
                    // The file is skipped; the remaining paths are still parsed.
                    logger.Error(e, "ParticipantDataPackProvider.GetImportedParts(). Файл: " + filePath);
                }
            }

            // Расскрыть пакеты данных и получить список Частей для проведения экзамена. Формирование Task-пула для обработки экзамена
            IList<ITaskFile> partTasks = new List<ITaskFile>();
            foreach (var localP9PackStorageItem in localP9PackStorage)
            {
                if (localP9PackStorageItem.Participants != null)
                {
                    foreach (var part in localP9PackStorageItem.Participants)
                    {
                        var partPath = GetParticipantOfflineDallelinPath(localP9PackStorageItem, part);
                        int AnswersCCount = 0;
                        string AnswersCList = "";
                        int IsEmpty = 0;
                        List<AnswerKoge> tempAnswersAB = new List<AnswerKoge>();

                        // Example: UseFlag 1 gives fromFile; UseFlag 2 with no added expanded
                        // answer gives createFromParts; UseFlag 2 with at least one gives 0.
                        if (part.UseFlag != 2)
                            IsEmpty = (int)Enums.EnumCollections.AnswersEmpty.fromFile;
                        else
                            if (part.Answers.Where(x => x.AnswerType == Enums.EnumCollections.AnswersType.Expanded && x.Added).Count() == 0)
                                IsEmpty = (int)Enums.EnumCollections.AnswersEmpty.createFromParts;

                        // Expanded answers only add to the C count and list when Added is set;
                        // every Short answer goes into AnswersAB whatever its Added flag. Example:
                        // added expanded answers for tasks 3 and 5 give AnswersCCount 2 and
                        // AnswersCList "3, 5, ", with the trailing separator.
                        foreach (var answer in part.Answers)
                            if (answer.AnswerType == Enums.EnumCollections.AnswersType.Expanded)
                            { // ответы развернутые С
                                if (answer.Added)
                                {
                                    AnswersCCount++;
                                    AnswersCList += $"{answer.TaskId}, ";
                                }
                            }
                            else if (answer.AnswerType == Enums.EnumCollections.AnswersType.Short)
                                tempAnswersAB.Add(answer);
                            else
                                throw new Exception("Не корректный тип ответа AnswerType " + answer.AnswerType.ToString());

                        // Any other AnswerType throws out of this whole method, so no tasks come
                        // back for any pack. AnswersABCount counts only Short answers that are
                        // added and have a non-empty ShortAnswer. AnswersAllCount counts every
                        // answer.
                        partTasks.Add(new TaskFile()
                        {
                            SubjectCode = localP9PackStorageItem.SubjectCode,
                            PackDirectory = localP9PackStorageItem.FileDirectory,
                            PackName = Path.GetFileName(localP9PackStorageItem.FileDirectory),
                            KimNumber = KimResolve.NormalizationKim(part.KimNumber.ToString()),
                            KimVariant = part.KimVariant,
                            PartDirectory = partPath,
                            FullDirectory = partPath,
                            PartName = Path.GetFileName(partPath),
                            Format = ".part9",
                            Station = localP9PackStorageItem.SchoolCode,
                            Ovz = part.OperatingMode,
                            StartExamTime = part.StartExamTime,
                            BarcodeAB = part.KimBarcode,
                            AnswersABCount= part.Answers.Where(x => x.AnswerType == Enums.EnumCollections.AnswersType.Short && x.Added && x.ShortAnswer.Length > 0).Count(),
                            AnswersCCount = AnswersCCount,
                            AnswersCList = AnswersCList,
                            IsEmpty = (int)IsEmpty,
                            AnswersAllCount= part.Answers.Count(),
                            AnswersAB = tempAnswersAB, // будет содержать только ответы AB
                            TestType = part.TestType,
                            UseBlankC = SubjectResolve.UseBlankC(localP9PackStorageItem.SubjectCode) ? 1 : 0
                        });
                    }
                }
            }
            return partTasks;
        }

        /// <summary>
        /// ИКТ. <c>ПОТОК</c>. Извлечение из PART файла развернутых ответов
        /// </summary>
        /// <param name="filePath">Путь к part-файлу</param>
        /// <returns></returns>
        public static string ExportFilesFromPartDallelin(string filePath)
        {
            // Stays null on success, so null means every expanded answer was written. Any other
            // value is an error message.
            string result = null;
            ParticipantOfflineKoge part9 = null;
            try
            {
                // Read and parse errors are returned as a message, not thrown.
                part9 = ProtoBufProvider.ProtoByteArrayToObject<ParticipantOfflineKoge>(File.ReadAllBytes(filePath));
            }
            catch (Exception e) { return result = "Part-файл не инициализирован(null)." + e.Message; }

            // Expanded answers are written into the part file's own folder.
            if (part9 == null)
            { return result = "Part-файл не инициализирован(null)."; }
            else
            {
                // Проверка. В файле должны быть расширенные ответы
                if (part9.Answers.Where(x => x.AnswerType == Enums.EnumCollections.AnswersType.Expanded && x.Added).Count() == 0)
                { return result = "У участника отсутствуют развернутые ответы"; }
                else
                {
                    var saveDir = Path.GetDirectoryName(filePath);
                    if (!Directory.Exists(saveDir)) // Создание пути, если не существует
                        Directory.CreateDirectory(saveDir);

                    // Processed in TaskId order. Every Expanded answer is exported here, including
                    // ones without Added, although the check above needs at least one added
                    // answer.
                    foreach (var answer in part9.Answers.Where(x => x.AnswerType == Enums.EnumCollections.AnswersType.Expanded).OrderBy(x => x.TaskId))
                    {
                        foreach (var answExpand in answer.ExpandedAnswers)
                        {
                            // Each entry has its own try, so one failed write doesn't stop the
                            // rest. A later error overwrites result, so only the last message is
                            // returned.
                            string fileName = "";
                            try
                            {
                                // расширенные ответы форматом файла
                                if (answExpand.ExpandedAnswersType == Enums.EnumCollections.ExpandedAnswersType.File)
                                {
                                    // d8 pads the KIM number to eight digits. Example: TaskId 3,
                                    // KimNumber 1234, KimVariant 2, FullName "a.png" give "Ответ
                                    // 3_00001234_2_a.png". FileMode.Create overwrites an existing
                                    // file of that name.
                                    fileName = $"Ответ {answer.TaskId}_{part9.KimNumber:d8}_{part9.KimVariant}_{answExpand.FullName}";
                                    using (FileStream fs = new FileStream(CombineInsideDirectory(saveDir, fileName), FileMode.Create, FileAccess.Write))
                                    {
                                        fs.Write(answExpand.Data, 0, answExpand.Data.Length);
                                        fs.Close();
                                    }
                                }
                                else // расширенные ответы форматом записи с клавиатуры (txt)
                                if (answExpand.ExpandedAnswersType == Enums.EnumCollections.ExpandedAnswersType.Textbox)
                                {
                                    // The file is opened for append, so several text entries for
                                    // one task end up in one .txt file, and running the export
                                    // again adds the text again.
                                    fileName = $"Ответ {answer.TaskId}_{part9.KimNumber:d8}_{part9.KimVariant}.txt";

                                    using (StreamWriter sw = new StreamWriter(CombineInsideDirectory(saveDir, fileName), true, System.Text.Encoding.Default))
                                    {
                                        sw.Write(answExpand.Textbox);
                                        sw.Close();
                                    }
                                }
                                else
                                {
                                    // Entries whose type is neither File nor Textbox are skipped
                                    // with this message; fileName is still empty here.
                                    result = $"Ошибка при сохранении файла {fileName}.\r\nОбнаружен неизвестный тип развернутого ответа";
                                }
                            }
                            catch (Exception ex)
                            {
                                result = $"Ошибка при сохранении файла {fileName}.\r\n Обнаружен неизвестный тип развернутого ответа\r\n {ex.Message}, {ex.Source}, {ex.Data}";
                            }
                        }
                    }
                    return result;
                }
            }
        }

        /// <summary>
        /// Полный путь к файлу внутри указанной директории
        /// </summary>
        private static string CombineInsideDirectory(string baseDir, string fileName)
        {
            // An empty or null baseDir means the current directory.
            var basePath = Path.GetFullPath(string.IsNullOrEmpty(baseDir) ? "." : baseDir);
            // GetFullPath resolves ".." segments. Example: FullName "a\..\..\y.txt" resolves to a
            // folder above basePath and is rejected below.
            var fullPath = Path.GetFullPath(Path.Combine(basePath, fileName));
            // The trailing separator stops a sibling folder from passing as inside. Example: base
            // "C:\out" must not accept "C:\outer\x".
            var prefix = basePath.EndsWith(Path.DirectorySeparatorChar.ToString()) ? basePath : basePath + Path.DirectorySeparatorChar;
            // The check ignores case. The IOException is caught by the per-entry catch of the
            // export method and becomes its result message.
            if (!fullPath.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                throw new IOException("Недопустимое имя файла: " + fileName);
            return fullPath;
        }
    }
}
