using ProtoBuf;
using System;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Устный ответ участника
    /// </summary>
    [ProtoContract]
    public class AnswerGia9
    {
        /// <summary>
        /// Id строки ответа
        /// </summary>
        [ProtoMember(1)]
        public int Id { get; set; }
        /// <summary>
        /// Id задания к которому прикреплен ответ
        /// </summary>
        [ProtoMember(2)]
        public int TaskId { get; set; }
        /// <summary>
        /// GetDurationAnswersPart9 adds AudioLenght only when this array holds more than one byte.
        /// Null or single-byte data counts as no recording.
        /// </summary>
        [ProtoMember(3)]
        public byte[] AudioData { get; set; }
        /// <summary>
        /// Длительность записи
        /// </summary>
        [ProtoMember(4)]
        public TimeSpan AudioLenght { get; set; }
        [ProtoMember(5)]
        public Guid AudioWavMd5Hash { get; set; }
    }
}
