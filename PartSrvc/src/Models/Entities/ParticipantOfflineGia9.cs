using ZenneTra;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Участник из пакета данных - ГИА9
    /// </summary>
    [ProtoContract]
    public class ParticipantOfflineGia9 : ParticipantOffline
    {
        /// <summary>
        /// ГИА9. Код ОО участника
        /// </summary>
        [ProtoMember(27)]
        public int SchoolCode { get; set; }

        /// <summary>
        /// ГИА9. Номер варианта в БД. KimId
        /// </summary>
        [ProtoMember(1)]
        public int KimNumber { get; set; }

        /// <summary>
        /// ГИА9. Номер КИМ (Версия КИМ)
        /// </summary>
        [ProtoMember(2)]
        public int KimVariant { get; set; }

        /// <summary>
        /// ГИА9. Штрек код из наименования КИМ
        /// </summary>
        [ProtoMember(3)]
        public string KimBarcode { get; set; }

        /// <summary>
        /// This subtype's fields (1–7, 27, 28) are numbered apart from ParticipantOffline's, under
        /// ProtoInclude 499. Saved part9 files depend on these numbers.
        /// </summary>
        [ProtoMember(4)]
        public string StationNumber { get; set; }

        /// <summary>
        /// ГИА9. Аудитория, в которой выполняются работы
        /// </summary>
        [ProtoMember(5)]
        public string AudiencePlace { get; set; }

        /// <summary>
        /// ГИА9. режим работы ОО для участников в данном экз. пункте
        /// 1-Основная школа,
        /// 2-Основная школа с ОВЗ по слуху
        /// 3-Специальная школа,
        /// 4-Школ для детей с ОВЗ
        /// 5-Уч-ся на дому
        /// </summary>
        [ProtoMember(6)]
        public int OperatingMode { get; set; }

        /// <summary>
        /// ГИА9. Устные ответы по одному к каждому заданию
        /// </summary>
        [ProtoMember(28)]
        public List<AnswerGia9> Answers { get; set; }
        
        /// <summary>
        /// ГИА9. Бланк участника
        /// </summary>
        [ProtoMember(7)]
        public List<Blank> Blanks { get; set; }

        /// <summary>
        /// Answers starts empty, but Blanks does not, so Blanks is null when a file holds no
        /// blanks. AudioDataLength, ParticipantCode and Reserve below have no ProtoMember and are
        /// not saved in part files.
        /// </summary>
        public ParticipantOfflineGia9() : base()
        {
            Answers = new List<AnswerGia9>();
        }

        /// <summary>
        /// ГИА9. Суммарная длительность всех записей
        /// </summary>
        public TimeSpan AudioDataLength { get; set; }

        /// <summary>
        /// ГИА9. Код участника экзамена. ParticipantCode
        /// </summary>
        public string ParticipantCode { get; set; }

        /// <summary>
        /// ГИА9. Зарезервировано,
        /// </summary>
        public string Reserve { get; set; }
    }
}
