/*
 * Wraps protobuf-net's Serializer for converting whole objects to and from byte arrays through a
 * MemoryStream. The type being written must carry protobuf-net contract attributes, as Blank does
 * with ProtoContract and numbered ProtoMember tags. Those tag numbers, not the property names,
 * identify fields in the bytes.
 */
using System;
using System.IO;

namespace ZenneTra
{
    /// <summary>
    /// Класс методов вспомогательной сериализации и десериализации protobuf
    /// </summary>
    public static class ProtoBufSerializeHelper
    {
        /// <summary>
        /// Серилизация объекта
        /// </summary>
        /// <param name="obj">объект, надо указать атрибут</param>
        /// <returns>массив байт</returns>
        public static Byte[] Serialize(object obj)
        {
            // A null object yields a null array, which Deserialize turns back into default(T).
            if (obj == null) return null;
            // создаём поток в памяти
            using (MemoryStream memStream = new MemoryStream())
            {
                // сериализуем объект
                ProtoBuf.Serializer.Serialize(memStream, obj);

                // конвентируем поток в массив байт
                byte[] bytes = memStream.ToArray();

                // возвращаем результат
                return bytes;
            }
        }

        /// <summary>
        /// десериализация серилизированных данных в объект
        /// </summary>
        /// <param name="arrBytes">массив байт</param>
        /// <typeparam name="T">тип объекта</typeparam>
        /// <returns>объект</returns>
        public static T Deserialize<T>(Byte[] arrBytes)
        {
            if (arrBytes == null)
                return default(T);

            // создаём поток в памяти по переданному массиву байт
            using (MemoryStream memStream = new MemoryStream(arrBytes))
            {
                // десериализуем объект
                return ProtoBuf.Serializer.Deserialize<T>(memStream);
            }
        }
    }
}
