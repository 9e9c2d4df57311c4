/*
 * Keeps one Variant object and moves it to and from an XML file through XmlSerializeHelper. Save
 * writes the current Variant, and Load replaces it with the one read from disk. Both return a list
 * of error messages, but only Load's missing-file check ever fills it. Every other failure is
 * rethrown as ArgumentException carrying only the original message.
 */
using ZenneTra;
using ZenneTra.Kim;
using ZenneTra.Kim.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;

namespace zenneTra.Kim
{
    /// <summary>
    /// эмулятор xml.xml формата КИМ 
    /// </summary>
    public class kimXML : IKim
    {
        /// <summary>
        /// Объект Вариант
        /// </summary>
        public Variant Variant { get; set; }


        /// <summary>
        /// Конструктор объекта
        /// </summary>
        public kimXML()
        {
            // при создании миним. требуемая структура данных
            Variant = new Variant();
        }

        /// <summary>
        /// сохранение варианта в xml файл
        /// </summary>
        /// <param name="path">путь к файлу для скохранения</param>
        /// <returns>список ошибок выполнения операции (при успешном выполнении список будет пустым)</returns>
        public List<string> Save(string path)
        {
            try
            {
                // File.Create creates the file or truncates an existing one, so the previous
                // content is overwritten.
                using (FileStream fs = File.Create(path))
                {
                    // XmlSerializeHelper writes by the runtime type of Variant, while Load reads
                    // with typeof(Variant), so the two agree while Variant holds exactly that
                    // type.
                    byte[] ba = XmlSerializeHelper.Serialize(this.Variant);
                    fs.Write(ba, 0, ba.Length);
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                // Only the message survives here; the original exception type and stack trace are
                // dropped.
                throw new ArgumentException(ex.Message);
            }
            return new List<string>();
        }

        /// <summary>
        /// загрузка варианта из xml файла
        /// </summary>
        /// <param name="path">путь к xml файлу</param>
        /// <returns>список ошибок выполнения операции (при успешном выполнении список будет пустым)</returns>
        public List<string> Load(string path)
        {
            try
            {
                // проверка корректности входных данных
                if (!File.Exists(path)) return new List<string>() { $"Файл {path} не найден." };

                // открватие потока и чтение данных
                using (FileStream fs = File.OpenRead(path))
                {
                    // The buffer is sized from the file length, so the whole file is held in
                    // memory before parsing starts.
                    byte[] data = new byte[(int)fs.Length];
                    fs.Read(data, 0, data.Length);
                    // Variant is replaced only if deserialization succeeds; when it throws, the
                    // previous Variant stays in place.
                    this.Variant = XmlSerializeHelper.Deserialize<Variant>(data);

                    // Закрыть файл
                    fs.Flush();
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                throw new ArgumentException(ex.Message);
            }

            // Reaching this line means the load succeeded, so the error list is empty.
            return new List<string>();
        }
    }
}
