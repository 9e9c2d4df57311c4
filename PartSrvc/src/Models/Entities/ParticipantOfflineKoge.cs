namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Tags restart at 1 here; the base class ParticipantOffline carries no ProtoInclude shown, so
    /// these numbers are only meaningful within this type.
    /// </summary>
    [ProtoBuf.ProtoContract]
    public class ParticipantOfflineKoge : ParticipantOffline
    {
        /* ПОЛЯ, ПОЛУЧАЕМЫЕ С СЕРВЕРА */
        [ProtoBuf.ProtoMember(1)]
        public int SchoolCode { get; set; }/* Код ОО */
        [ProtoBuf.ProtoMember(2)]
        public int KimNumber { get; set; }/* Номер КИМ */
        [ProtoBuf.ProtoMember(3)]
        public int KimVariant { get; set; }/* Вариант КИМ */
        [ProtoBuf.ProtoMember(4)]
        public string KimBarcode { get; set; }/* Штрих-код КИМ */
        [ProtoBuf.ProtoMember(5)]
        public string StationNumber { get; set; }/* Номер станции участника */
        [ProtoBuf.ProtoMember(6)]
        public string AudiencePlace { get; set; }/* Место проведения участника */
        /// <summary>
        /// No ProtoMember, so the participant code never travels on the wire and is empty after
        /// deserialization.
        /// </summary>
        public string ParticipantCode { get; set; }/* Код участника */
        [ProtoBuf.ProtoMember(7)]
        public int UseFlag { get; set; }/* Флаг использования записи (1 - запись не использовалась, >1 - запись уже использвалась и заблокирована, 0 - запись не используется) */
        /// <summary>
        /// Declared int, not bool, despite the comment; any value other than the two modes
        /// deserializes unchanged.
        /// </summary>
        [ProtoBuf.ProtoMember(8)]
        public int OperatingMode { get; set; }/* Флаг режима работы КЭГЭ участника (true - online, false - offline) */
        [ProtoBuf.ProtoMember(9)]
        public System.Collections.Generic.List<Entities.AnswerKoge> Answers { get; set; }/* Список ответов */
        [ProtoBuf.ProtoMember(10)]
        public bool CanDelete { get; set; }/* Возможность удаления записи */
        /// <summary>
        /// Not serialized either, unlike Reserve in ParticipantOfflineIs.
        /// </summary>
        public string Reserve { get; set; }/* Поля для расширения */
        [ProtoBuf.ProtoMember(11)]
        public string Crc { get; set; }

        /* КОНСТРУКТОР */
        public ParticipantOfflineKoge()
        {
            // Starts non-null so callers can Add without a check; protobuf-net appends received
            // answers to this list.
            Answers = new System.Collections.Generic.List<Entities.AnswerKoge>();
        }
    }
}
