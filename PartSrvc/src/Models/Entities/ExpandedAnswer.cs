using PartSrvc.Enums;
using ProtoBuf;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Развернутый ответ, файл или введенный символьный текст
    /// </summary>
    [ProtoContract]
    public class ExpandedAnswer
    {
        /// <summary>
        /// Id строки даннх об файле
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }

        /// <summary>
        /// Полное имя файла
        /// </summary>
        [ProtoMember(2)]
        public string FullName { get; set; }

        /// <summary>
        /// Имя файла
        /// </summary>
        [ProtoMember(3)]
        public string Name { get; set; }

        /// <summary>
        /// Расширение файла
        /// </summary>
        [ProtoMember(4)]
        public string Extension { get; set; }

        /// <summary>
        /// Размер файла
        /// </summary>
        [ProtoMember(5)]
        public long Length { get; set; }

        /// <summary>
        /// Массив данных бинарного файла
        /// </summary>
        [ProtoMember(6)]
        public byte[] Data { get; set; }

        /// <summary>
        /// Тип данных развернутого ответа. Файл или текст.
        /// </summary>
        [ProtoMember(7)]
        public EnumCollections.ExpandedAnswersType ExpandedAnswersType { get; set; }

        /// <summary>
        /// Символьный ответ
        /// </summary>
        [ProtoMember(8)]
        public string Textbox { get; set; }
    }
}
