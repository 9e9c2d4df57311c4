using PartSrvc.Enums;
using ProtoBuf;
using System.Collections.Generic;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Ответ участника. <c>ID</c>AnswerType == <c>EnumCollections.AnswersType.Short.</c>
    /// </summary>
    [ProtoContract]
    public class AnswerKoge
    {
        /// <summary>
        /// Id and Exported carry no ProtoMember, so they are never saved. After reading a file they
        /// are 0 and false.
        /// </summary>
        public AnswerKoge()
        {
            // Starts empty so ExportFilesFromPartDallelin can loop over it without a null check. Items
            // read from a file are added to it.
            ExpandedAnswers = new List<ExpandedAnswer>();
        }

        /// <summary>
        /// Id задания к которому прикреплен ответ
        /// </summary>
        [ProtoMember(1)]
        public int TaskId { get; set; }

        /// <summary>
        /// Тип ответа участника с устройства
        /// </summary>
        [ProtoMember(2)]
        public EnumCollections.AnswersType AnswerType { get; set; }

        /// <summary>
        /// Ответ введен
        /// </summary>
        [ProtoMember(3)]
        public bool Added { get; set; }

        /// <summary>
        /// С ответом не согласен,
        /// </summary>
        [ProtoMember(4)]
        public bool Refused { get; set; }

        /// <summary>
        /// Код ошибок введденных я ответов с устройства
        /// </summary>
        [ProtoMember(5)]
        public int AnswerSubType { get; set; }

        /// <summary>
        /// Короткий ответ
        /// </summary>
        [ProtoMember(6)]
        public string ShortAnswer { get; set; }

        /// <summary>
        /// Развернутый ответ, если есть
        /// </summary>
        [ProtoMember(7)]
        public List<ExpandedAnswer> ExpandedAnswers { get; set; }

        /// <summary>
        /// Id строки ответа
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Ответ экспортирован
        /// </summary>
        public bool Exported { get; set; }
    }
}
