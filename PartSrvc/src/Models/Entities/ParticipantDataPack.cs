using ZenneTra.Aes;
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Пакет данных (Part) с абстактными методами, используемыми в каждом типе пакетов данных (ГИА9, ИС, ИКТ)
    /// </summary>
    [ProtoContract]
    [ProtoInclude(500, typeof(ParticipantDataPackIs))]
    [ProtoInclude(501, typeof(ParticipantDataPackGia9))]
    [ProtoInclude(502, typeof(ParticipantDataPackKoge))]
    public abstract class ParticipantDataPack
    {
        /// <summary>
        /// Индификатор допуска
        /// </summary>
        [ProtoMember(1)]
        public Guid GUID { get; set; }

        /// <summary>
        /// Номер региона, для которого предназначен пакект данных
        /// </summary>
        [ProtoMember(2)]
        public int Region { get; set; }

        /// <summary>
        /// Код экзаменуемого предмета
        /// </summary>
        [ProtoMember(3)]
        public int SubjectCode { get; set; }

        /// <summary>
        /// Код ОО
        /// </summary>
        [ProtoMember(4)]
        public int SchoolCode { get; set; }

        /// <summary>
        /// Имя учебного предмета
        /// </summary>
        [ProtoMember(6)]
        public string SubjectName { get; set; }

        /// <summary>
        /// Дата экзамена из пакета
        /// </summary>
        [ProtoMember(7)]
        public DateTime ExamDate { get; set; }

        /// <summary>
        /// Код аудитории проведения экзамена
        /// </summary>
        [ProtoMember(8)]
        public string AuditoryCode { get; set; }

        /// <summary>
        /// Дата создания пакета данных
        /// </summary>
        [ProtoMember(9)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// Tags 500–502 pick the subtype when reading, and field 5 is not used. FileDirectory and
        /// Directory have no ProtoMember, so they are never saved; the reading methods set them
        /// from the file path after each read. Directory must be set before participant paths are
        /// built, or Path.Combine throws. ExportTime decides which of two packs with the same GUID
        /// is kept.
        /// </summary>
        [ProtoMember(10)]
        public DateTime UpdateTime { get; set; }

        /// <summary>
        /// Дата закрытия пакета
        /// </summary>
        [ProtoMember(11)]
        public DateTime CloseTime { get; set; }

        /// <summary>
        /// Массив данных фонового шума с интервалом не более 30сек.
        /// Участник не может закончить экзамен пока не будет получна запись
        /// </summary>
        [ProtoMember(12)]
        public List<BackgroundRecord> GlobalAudioData { get; set; }

        /// <summary>
        /// Дата экспорта
        /// </summary>
        [ProtoMember(13)]
        public DateTime ExportTime { get; set; }

        /// <summary>
        /// Технологическая подготовка
        /// </summary>
        [ProtoMember(14)]
        public DateTime TechnicalPreparation { get; set; }

        /// <summary>
        /// Тип тестирования для пакета данных: ГИА 9(1) и ВПР(2) (целочисленное значение)
        /// </summary>
        [ProtoMember(15)]
        public int TestType { get; set; }

        /// <summary>
        /// ПРИЛОЖЕНИЕ. Перменные. Путь к файлу пакета
        /// </summary>
        public string FileDirectory { get; set; }

        /// <summary>
        /// ПРИЛОЖЕНИЕ. Перменные. Путь к обработанным участникам
        /// </summary>
        public string Directory { get; set; }
    }
}
