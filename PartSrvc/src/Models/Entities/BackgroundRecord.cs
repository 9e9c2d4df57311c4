using ProtoBuf;
using System;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Данные о фоновом звуке
    /// </summary>
    [ProtoContract]
    public class BackgroundRecord
    {
        /// <summary>
        /// Время старта записи
        /// </summary>
        [ProtoMember(1)]
        public DateTime StartTime { get; set; }

        /// <summary>
        /// Длина фонового шума в байтах
        /// </summary>
        [ProtoMember(2)]
        public int BytesCount { get; set; }
    }
}
