/*
 * Converts objects to protobuf-net byte arrays and back through a MemoryStream, and passes null
 * straight through in both directions.
 */
using ProtoBuf;
using System.IO;

namespace PartSrvc.Provider
{
    public static class ProtoBufProvider
    {
        /// <summary>
        /// Сериализация объекта
        /// </summary>
        public static byte[] ProtoObjectToByteArray(object obj)
        {
            if (obj == null) return null;
            using (var stream = new MemoryStream())
            {
                Serializer.Serialize(stream, obj);
                // ToArray returns only the bytes written, not the stream's whole internal buffer.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Десериализация объекта
        /// </summary>
        public static T ProtoByteArrayToObject<T>(byte[] arrBytes)
        {
            // A null array gives default(T), which is null for the class types read by
            // ParticipantsProvider.
            if (arrBytes == null) return default(T);
            using (var stream = new MemoryStream(arrBytes))
            {
                // Reads the whole array as one message of type T.
                T result = Serializer.Deserialize<T>(stream);
                return result;
            }
        }
    }
}
