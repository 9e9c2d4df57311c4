/*
 * Extension methods that pack objects with BinaryFormatter, either into byte arrays
 * (Serializer/Deserializer) or into gzip-compressed files (SaveFile/LoadFile). Reading always goes
 * through KnownTypesBinder, so only types that binder accepts can be restored. Failures are
 * reported as ApplicationException with a prefix naming the operation and the inner message
 * appended. Files written by SaveFile are gzip streams, so only LoadFile can read them;
 * Deserializer cannot.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace ZenneTra
{
    /// <summary>
    /// Допольнительные методы маспирования объектов
    /// </summary>
    public static class PureSerializer
    {
        /// <summary>
        /// A single lock shared by Serializer and SaveFile. Only their Serialize calls run inside
        /// it, so at most one object graph is being written by these two methods at a time; the
        /// reading methods take no lock.
        /// </summary>
        private static readonly object locker = new Object();

        /// <summary>
        /// Сериализация объекта
        /// </summary>
        /// <param name="objectToSerialize">объект к упаковке</param>
        /// <returns>массив байт</returns>
        public static byte[] Serializer(this Object objectToSerialize)
        {
            // Null yields null here, whereas SaveFile throws for a null object.
            if (objectToSerialize == null) return null;
            // IsSerializable checks only the root type. A non-serializable member deeper in the
            // graph fails inside Serialize and is reported by the catch below.
            if (!objectToSerialize.GetType().IsSerializable) throw new ApplicationException("Объект не помечен как Сериализуемый.");
            using (MemoryStream memoryStream = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                try
                {
                    lock (locker)
                    {
                        formatter.Serialize(memoryStream, objectToSerialize);
                    }
                    return memoryStream.ToArray();
                }
                catch (SerializationException serializationEx)
                {
                    // Only SerializationException is wrapped; other exceptions from Serialize pass
                    // through unchanged.
                    throw new ApplicationException("Ошибка сериализации: " + serializationEx.Message);
                }

            }
        }

        /// <summary>
        /// Десереализация объекта
        /// </summary>
        /// <param name="byteArray">входной массив байт</param>
        /// <typeparam name="T">возвращаемый объект приведённый к типу</typeparam>
        /// <returns>объект</returns>
        public static T Deserializer<T>(this Byte[] byteArray)
        {
            if (byteArray == null) return default(T);
            // An empty array also returns default(T) instead of reaching BinaryFormatter, which
            // throws on an empty stream.
            if (byteArray.Length == 0) return default(T);
            object resultObject;

            using (MemoryStream memoryStream = new MemoryStream())
            {
                try
                {
                    BinaryFormatter formatter = new BinaryFormatter { Binder = new KnownTypesBinder() };
                    // The bytes are copied into an empty stream, and writing leaves the position
                    // at the end. The Seek back to the start is therefore needed, or Deserialize
                    // would find no data.
                    memoryStream.Write(byteArray, 0, byteArray.Length);
                    memoryStream.Seek(0, SeekOrigin.Begin);
                    resultObject = formatter.Deserialize(memoryStream);
                    // The catch below takes every exception, so a failed cast or a type rejected
                    // by the binder also surfaces as ApplicationException.
                    return (T)resultObject;
                }
                catch (Exception ex)
                {
                    throw new ApplicationException("Ошибка десерилизации: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// сохранение объекта в файл
        /// </summary>
        /// <param name="file">путь к файлу</param>
        /// <param name="obj">объект для сохранения</param>
        public static void SaveFile(string file, Object obj)
        {
            // Unlike Serializer, a null object is an error here, since nothing could be written to
            // the file.
            if (obj == null) throw new ApplicationException("Объект пуст и не может быть сохранён.");
            if (!obj.GetType().IsSerializable) throw new ApplicationException("Объект не помечен как Сериализуемый.");
            try
            {
                // FileMode.Create overwrites an existing file.
                using (FileStream fs = new FileStream(file, FileMode.Create))
                using (GZipStream gZipStream = new GZipStream(fs, CompressionMode.Compress))
                {
                    BinaryFormatter formatter = new BinaryFormatter();

                    lock (locker)
                    {
                        // The graph is written through the gzip stream, so the file on disk holds
                        // compressed BinaryFormatter data.
                        formatter.Serialize(gZipStream, obj);
                    }
                    // завершение работы с потоками
                    gZipStream.Close();
                    // The gzip stream is closed first so its remaining compressed data and footer
                    // reach fs before the file is closed.
                    fs.Close();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a disallowed path or a non-serializable member, is
                // rethrown with the write-failure prefix.
                throw new ApplicationException("Ошибка записи файла: " + ex.Message);
            }
        }

        /// <summary>
        /// загрузка объекта из файла
        /// </summary>
        /// <param name="file">полный путь к файлу</param>
        /// <typeparam name="T">объект приведения типа</typeparam>
        /// <returns>объект загрузки</returns>
        public static T LoadFile<T>(string file)
        {
            T result = default(T);
            try
            {
                // This exception is thrown inside the try, so the catch below wraps it again. The
                // caller then sees the read-failure prefix followed by the not-found message.
                if (!File.Exists(file)) throw new ApplicationException("Файл: " + file + " не найден.");
                using (FileStream fs = new FileStream(file, FileMode.Open))
                {
                    using (GZipStream gZipStream = new GZipStream(fs, CompressionMode.Decompress))
                    {
                        // The gzip layer is undone before BinaryFormatter sees the data, and the
                        // binder limits which types may be created.
                        BinaryFormatter formatter = new BinaryFormatter { Binder = new KnownTypesBinder() };

                        // A type mismatch in this cast is also caught below and reported as a read
                        // failure.
                        result = (T)formatter.Deserialize(gZipStream);
                        // завершение работы с потоками
                        gZipStream.Close();
                        fs.Close();
                        return result;
                    }
                }
            }
            catch (Exception ex)
            {
                throw new ApplicationException("Ошибка чтения файла: " + ex.Message);
            }

        }
    }
}
