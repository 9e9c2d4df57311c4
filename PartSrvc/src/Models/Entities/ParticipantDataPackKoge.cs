using ProtoBuf;
using System.Collections.Generic;

namespace PartSrvc.Models.Entities
{
    [ProtoContract]
    public class ParticipantDataPackKoge : ParticipantDataPack
    {
        /// <summary>
        /// Participants starts non-null, and protobuf-net adds the items read from a file to this
        /// list. ParticipantDataPackDallelin takes Station from the base SchoolCode, not from
        /// StationNumber.
        /// </summary>
        public ParticipantDataPackKoge() : base()
        {
            Participants = new List<ParticipantOfflineKoge>();
        }

        /// <summary>
        /// Список участников экзамена в Пакете данных
        /// </summary>
        [ProtoMember(1)]
        public List<ParticipantOfflineKoge> Participants { get; set; }

        /// <summary>
        /// Код экзаменационного пункта
        /// </summary>
        [ProtoMember(2)]
        public string StationNumber { get; set; }

        /// <summary>
        /// Аудитория, в которой выполняются работы
        /// </summary>
        [ProtoMember(3)]
        public string AudiencePlace { get; set; }

        /// <summary>
        /// ИКТ. Название региона пакета
        /// </summary>
        [ProtoMember(4)]
        public string RegionName { get; set; }

        /// <summary>
        /// ИКТ. Имя пакета
        /// </summary>
        [ProtoMember(5)]
        public string PackageName { get; set; }

        /// <summary>
        /// ИКТ. Индификатор пакета
        /// </summary>
        [ProtoMember(6)]
        public int ExamGlobalId { get; set; }

        /// <summary>
        /// ИКТ. Состояние пакета
        /// </summary>
        [ProtoMember(7)]
        public int ExamStationStatus { get; set; }
    }
}
