/*
 * Converts objects to and from XML with XmlSerializer. It writes an object to UTF-8 XML bytes, and
 * reads XML back into an object either from a byte array or from a file path. A byte[] argument
 * selects the array overload of Deserialize, and a string selects the file overload.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ZenneTra
{
    /// <summary>
    /// Класс инструментов сериализации им десериализации xml-файлов
    /// </summary>
    public static class XmlSerializeHelper
    {

        /// <summary>
        /// Сериализация объекта в массив байт
        /// </summary>
        /// <param name="obj">объект для серилизации</param>
        /// <returns>массив байт</returns>
        public static Byte[] Serialize(object obj)
        {
            // A null object gives a null array, which the array overload of Deserialize maps back
            // to default(T).
            if (obj == null) return null;
            // The serializer is built for the runtime type, so the root element is named after
            // that type; reading back works when T is that same type.
            var ser = new XmlSerializer(obj.GetType());
            using (MemoryStream ms = new MemoryStream())
            {
                using (XmlWriter writer = new XmlTextWriter(ms, Encoding.UTF8))
                {
                    XmlSerializerNamespaces ns = new XmlSerializerNamespaces();
                    // Mapping an empty prefix to an empty namespace stops XmlSerializer from
                    // adding its default xsi and xsd namespace declarations to the root element.
                    ns.Add("", "");

                    ser.Serialize(writer, obj, ns);
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// десериализация массива байт в объект
        /// </summary>
        /// <typeparam name="T">тип объекта де в классе определена сериализация для текущего типа</typeparam>
        /// <param name="arrBytes"></param>
        /// <returns>объект</returns>
        public static T Deserialize<T>(Byte[] arrBytes)
        {
            if (arrBytes == null) return default(T);
            // The serializer expects the root element of type T; a different root, or empty or
            // malformed bytes, makes Deserialize throw InvalidOperationException.
            var ser = new XmlSerializer(typeof(T));
            using (MemoryStream mem = new MemoryStream(arrBytes))
            {
                return (T)ser.Deserialize(mem);
            }
        }

        /// <summary>
        /// Динемическая десериализация в объект из файла
        /// </summary>
        /// <typeparam name="T">объект десериализации</typeparam>
        /// <param name="filePath">путь к файлу</param>
        /// <returns>объект xml десериализации</returns>
        public static T Deserialize<T>(string filePath)
        {
            using (MemoryStream mem = new MemoryStream())
            {
                // 1) файл поток открывается
                using (TextReader reader = new StreamReader(filePath))
                {
                    // 2) позиция в начало потока устанавливается
                    mem.Position = 0;

                    //  3) запуск десериализации
                    XmlSerializer serializer = new XmlSerializer(typeof(T));
                    // StreamReader takes the encoding from a byte-order mark, falling back to
                    // UTF-8. A missing file throws from the StreamReader constructor, and bad XML
                    // throws InvalidOperationException.
                    return (T)serializer.Deserialize(reader);
                }
            }
        }
    }
}
