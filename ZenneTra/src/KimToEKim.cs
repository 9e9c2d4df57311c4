/*
 * Builds an eKim.Variant from a Kim.Kim in three steps. It copies the exam date, variant code and
 * subject code, embeds the variant's PDF, then rebuilds the task, preparation and answer tree with
 * each referenced WAV file embedded as bytes. All files are looked up in the one directory the
 * caller passes, and the PDF is named after the variant code. FileToByteArray supplies the bytes
 * and turns read failures into FileLoadException, which convertToEKim catches and reports as a
 * one-message error list.
 */
using ZenneTra.eKim;
using ZenneTra.Kim;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ZenneTra
{
    /// <summary>
    /// Класс методов создания ekim
    /// </summary>
    public static class KimToEKim
    {

        /// <summary>
        /// функция переведения файла в массив байтов
        /// </summary>
        /// <param name="filePath">полный путь к файлу</param>
        /// <returns>массив байтов</returns>
        private static byte[] FileToByteArray(string filePath)
        {
            // The existence check runs before the try, so a missing file surfaces as
            // FileNotFoundException, while any later read error is rethrown as FileLoadException
            // with the same message.
            if (!File.Exists(filePath))
                throw new FileNotFoundException(string.Format("Файл {0} не найден", filePath));
            try
            {
                using (FileStream fs = File.OpenRead(filePath))
                {
                    BinaryReader br = new BinaryReader(fs);
                    // The file is read in one call sized by its length, so its full content ends
                    // up in memory.
                    MemoryStream reader = new MemoryStream(br.ReadBytes((int)fs.Length));
                    return reader.ToArray();
                }
            }
            catch (System.Exception ex)
            {
                throw new FileLoadException(ex.Message);
            }
        }

        /// <summary>
        /// конвертация KIM в eKIM.eKIM
        /// </summary>
        /// <param name="kim">входной объект KIM</param>
        /// <param name="ekim">выходной объект eKIM.eKIM</param>
        /// <param name="path">путь к растовым аудиофайлам</param>
        /// <returns>результат операции</returns>
        public static List<string> convertToEKim(Kim.Kim kim, ref eKim.Variant ekim, string path)
        {
            // For a variant code of 101 the expected file is 101.pdf inside path. kim is
            // dereferenced here, before the try, so a null kim throws instead of being reported in
            // the returned list.
            string pdfFile = Path.Combine(path, kim.Variant.VariantCode + ".pdf");
            // проверка конечного файла
            if (!File.Exists(pdfFile))
                return new List<string>() { string.Format("Файл {0} не найден", pdfFile) };

            // Everything below fills ekim in place. When a WAV file is missing or an exception is
            // caught, the method returns with ekim only partly filled: the tasks, preparations and
            // answers handled so far stay in it.
            try
            {


                ekim.ExamDate = kim.Variant.ExamDate;
                ekim.VariantCode = kim.Variant.VariantCode;
                ekim.SubjectCode = kim.Variant.SubjectCode;
                ekim.PdfFile = FileToByteArray(pdfFile);

                // перебираем задания
                foreach (Kim.Task taskItem in kim.Variant.Tasks)
                {
                    // Tasks are appended, so tasks already present in ekim.Tasks stay ahead of the
                    // copied ones.
                    ekim.Tasks.Add(new eKim.Task()
                    {
                        Label = taskItem.Label,
                        Number = taskItem.Number,
                    });

                    // This is the index of the task just appended, so the nested loops reach it as
                    // ekim.Tasks[taskCount].
                    int taskCount = ekim.Tasks.Count - 1;

                    // перебираем подготовки
                    foreach (Kim.Preparation preparation in taskItem.Preparations)
                    {
                        // Duration becomes TotalMinutes times 1000, truncated to int. For example,
                        // 90 seconds is 1.5 minutes and gives 1500, and 20.5 seconds is about
                        // 0.3417 minutes and gives 341.
                        ekim.Tasks[taskCount].Preparations.Add(new eKim.Preparation()
                        {
                            Number = preparation.Number,
                            Duration = (int)(preparation.Duration.TotalMinutes * 1000),
                            PDFPageNumber = preparation.PDFPageNumber
                        }
                        );
                        int prepCount = ekim.Tasks[taskCount].Preparations.Count - 1;

                        // копирование wav подготовки в ekim
                        if (preparation.WavFile != null)
                        {
                            // A null WavFile leaves the preparation without audio; otherwise the
                            // name is taken relative to path.
                            string waveFile = Path.Combine(path, preparation.WavFile);

                            // проверка конечного файла
                            if (!File.Exists(waveFile))
                                return new List<string>() { string.Format("Файл {0} не найден", waveFile) };

                            ekim.Tasks[taskCount].Preparations[prepCount].AudioFile = FileToByteArray(waveFile);
                        }

                        // Answers go under the preparation just added and use the same duration
                        // conversion.
                        foreach (Kim.Answer answer in preparation.Answers)
                        {
                            ekim.Tasks[taskCount].Preparations[prepCount].Answers.Add(new eKim.Answer()
                            {
                                Number = answer.Number,
                                Duration = (int)(answer.Duration.TotalMinutes * 1000),
                                PDFPageNumber = answer.PDFPageNumber
                            }
                            );
                            int answerCount = ekim.Tasks[taskCount].Preparations[prepCount].Answers.Count - 1;

                            // копирование wav ответа в ekim
                            if (answer.WavFile != null)
                            {
                                // Answer audio follows the same rule: a null name means no audio,
                                // and a missing file ends the whole conversion.
                                string waveFile = Path.Combine(path, answer.WavFile);

                                // проверка конечного файла
                                if (!File.Exists(waveFile))
                                    return new List<string>() { string.Format("Файл {0} не найден", waveFile) };

                                ekim.Tasks[taskCount].Preparations[prepCount].Answers[answerCount].AudioFile = FileToByteArray(waveFile);
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception in the try comes back as a single message, including
                // FileLoadException from FileToByteArray and a null reference from ekim or its
                // lists.
                return new List<string>() { ex.Message, };
            }
            // An empty list means every referenced file was found and embedded.
            return new List<string>();
        }
    }
}
