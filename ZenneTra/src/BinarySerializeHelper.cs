/*
 * Turns object graphs into byte arrays with BinaryFormatter and back, and limits what may be read
 * back. Deserialize installs KnownTypesBinder, which resolves every type name found in the stream
 * and rejects any type outside a small allowed set. Serialize needs no binder because binders act
 * only while reading. A null object becomes a null array, and a null array becomes default(T), so
 * null survives a round trip.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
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
            // Null is not written at all; Deserialize maps the resulting null array back to
            // default(T).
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
                // The binder is consulted for every type named in the stream, not only the root. A
                // graph holding, say, a Guid or decimal field is written by Serialize without
                // complaint but fails here with SerializationException.
                BinaryFormatter binFormatter = new BinaryFormatter { Binder = new KnownTypesBinder() };
                memStream.Position = 0;
                // The cast throws InvalidCastException when the stored root object is not a T.
                return (T)binFormatter.Deserialize(memStream);
            }

        }
    }

    /// <summary>
    /// Допускает при десериализации только типы, из которых состоят файлы библиотеки: её собственные типы,
    /// простые типы, строки, даты и списки из них; любой другой тип в данных отклоняется.
    /// </summary>
    internal sealed class KnownTypesBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            // GetType returns null when the loaded assembly has no type of that name, and the next
            // line treats that like a disallowed type.
            var type = Assembly.Load(assemblyName).GetType(typeName);
            if (type == null || !Known(type)) throw new SerializationException($"Тип {typeName} не допускается.");
            return type;
        }

        private static bool Known(Type type)
        {
            // Arrays are judged by their element type, recursively, so int[][] passes and object[]
            // does not.
            if (type.IsArray) return Known(type.GetElementType());
            // A generic type passes only when its definition comes from System.Collections.Generic
            // or is BindingList<>, and every type argument passes too. For example, List<DateTime>
            // and Dictionary<string, int> pass, while Tuple<int, int> fails on its namespace.
            if (type.IsGenericType)
                return (type.Namespace == "System.Collections.Generic" || type.GetGenericTypeDefinition() == typeof(BindingList<>))
                       && type.GetGenericArguments().All(Known);
            // Any other type passes only when it is declared in this library's assembly, is
            // primitive (int, double, bool and the like), or is string or DateTime. decimal and
            // TimeSpan are not primitive and are rejected.
            return type.Assembly == typeof(KnownTypesBinder).Assembly || type.IsPrimitive || type == typeof(string) || type == typeof(DateTime);
        }
    }
}
