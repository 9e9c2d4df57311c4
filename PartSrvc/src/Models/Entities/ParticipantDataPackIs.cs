using ProtoBuf;
using System;
using System.Collections.Generic;

namespace PartSrvc.Models.Entities
{
    [ProtoContract]
    public class ParticipantDataPackIs : ParticipantDataPack
    {
        /// <summary>
        /// Each new pack gets a fresh GUID. protobuf-net runs this constructor before reading, so a
        /// GUID stored in the file replaces it.
        /// </summary>
        public ParticipantDataPackIs() : base()
        {
            GUID = Guid.NewGuid();
        }

        /// <summary>
        /// Список участников экзамена в Пакете данных
        /// </summary>
        [ProtoMember(1)]
        public List<ParticipantOfflineIs> Participants { get; set; }

        /// <summary>
        /// Код ГЭК (субъекта РФ)
        /// </summary>
        [ProtoMember(2)]
        public int GovernmentCode { get; set; }
    }
}
