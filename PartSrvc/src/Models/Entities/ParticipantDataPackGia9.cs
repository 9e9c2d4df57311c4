using ZenneTra.Aes;
using ProtoBuf;
using System.Collections.Generic;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// ГИА9. Пакет данных участников
    /// </summary>
    [ProtoContract]
    public class ParticipantDataPackGia9 : ParticipantDataPack
    {
        /// <summary>
        /// ГИА9. Список участников пакета
        /// </summary>
        [ProtoMember(1)]
        public List<ParticipantOfflineGia9> Participants { get; set; }
        /// <summary>
        /// Fields 1–5 here sit in the subtype's own message under ProtoInclude 501, so they may
        /// repeat base field numbers. Renumbering them breaks reading saved packs.
        /// </summary>
        [ProtoMember(2)]
        public EKimAES KimPack { get; set; }
        /// <summary>
        /// Код экзаменационного пункта
        /// </summary>
        [ProtoMember(3)]
        public string StationNumber { get; set; }
        /// <summary>
        /// Аудитория, в которой выполняются работы
        /// </summary>
        [ProtoMember(4)]
        public string AudiencePlace { get; set; }
        /// <summary>
        /// ГИА9. режим работы ОО для участников в данном экз. пункте
        /// 1-Основная школа,
        /// 2-Основная школа с ОВЗ по слуху
        /// 3-Специальная школа,
        /// 4-Школ для детей с ОВЗ
        /// 5-Уч-ся на дому
        /// </summary>
        [ProtoMember(5)]
        public int OperatingMode { get; set; }
    }
}
