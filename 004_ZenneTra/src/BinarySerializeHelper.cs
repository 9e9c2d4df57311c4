using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenneTra
{
    /// <summary>
    /// Класс инструментов бинарной сериализации и десериализации объектов
    /// </summary>
    public static class BinarySerializeHelper
    {
        /// <summary>
        /// Бинарная сериализация объекта
        /// </summary>
        /// <param name="obj">объект для сериализации</param>
        /// <returns>массив байт</returns>
        public static Byte[] Serialize(object obj)
        {
            if (obj == null) return null;

            using (MemoryStream memStream = new MemoryStream())
            {

                BinaryFormatter binFormatter = new BinaryFormatter();

                binFormatter.Serialize(memStream, obj);
                return memStream.ToArray();
            }
        }

        /// <summary>
        /// десериализация входного массива байт в выходной объект
        /// </summary>
        /// <param name="arrBytes">массив байт</param>
        /// <returns>объект</returns>
        public static T Deserialize<T>(Byte[] arrBytes)
        {
            if (arrBytes == null) return default(T);

            using (MemoryStream memStream = new MemoryStream(arrBytes))
            {
                BinaryFormatter binFormatter = new BinaryFormatter();
                memStream.Position = 0;
                return (T)binFormatter.Deserialize(memStream);
            }

        }
    }
}
