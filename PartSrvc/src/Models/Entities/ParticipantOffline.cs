using ProtoBuf;
using System;

namespace PartSrvc.Models.Entities
{
	/// <summary>
	/// Абстактный класс, наследуемым и используемыми в каждом типе (ГИА9, ИС, ИКТ)
	/// </summary>
	[ProtoContract]
	[ProtoInclude(497, typeof(ParticipantOfflineKoge))]
	[ProtoInclude(498, typeof(ParticipantOfflineIs))]
	[ProtoInclude(499, typeof(ParticipantOfflineGia9))]
	public class ParticipantOffline
	{
		/// <summary>
		/// Id строки в БД для него же
		/// </summary>
		[ProtoMember(1)]
		public int ID { get; set; }


		/// <summary>
		/// Уникальный идентификатор участника в рамках одного экзамена
		/// В ИС codeID, UID
		/// В ИКТ participant.KEGEIsu_eseiId, regKege.ISU_ESEIId, tempKege.ISU_ESEIID
		/// В ГИА participantID
		/// </summary> 
		[ProtoMember(2)]
		public Guid GUID { get; set; }

		/// <summary>
		/// Код аудитории
		/// </summary>
		[ProtoMember(3)]
		public string AuditoryCode { get; set; }

		/// <summary>
		/// Время старта: null - "FALSE"
		/// Не считать продолжительность работы. Не показывать время в интерфейсе
		/// </summary>
		[ProtoMember(4)]
		public DateTime StartExamTime { get; set; }

		/// <summary>
		/// Время стопа: null - "FALSE"
		/// Не считать продолжительность работы. Не показывать время в интерфейсе
		/// </summary>
		[ProtoMember(5)]
		public DateTime StopExamTime { get; set; }

		/// <summary>
		/// АудиоДанные индикатор
		/// </summary>
		[ProtoMember(6)]
		public byte[] AudioData { get; set; }

		/// <summary>
		/// Дата экспорта
		/// </summary>
		[ProtoMember(7)]
		public DateTime ExportTime { get; set; }

		/// <summary>
		/// Номер фоновой фонограммы
		/// </summary>
		[ProtoMember(8)]
		public int BackgroundAudioNumber { get; set; }

		/// <summary>
		/// Тип тестирования: ГИА 9 (1) и ВПР (2) (целочисленное значение)
		/// </summary>
		[ProtoMember(9)]
		public int TestType { get; set; }

		/// <summary>
		/// Each new participant gets a fresh GUID. protobuf-net runs this constructor before
		/// reading, so the stored GUID replaces it. GUID also names the part9 file, so two
		/// participants with equal GUIDs in one pack folder share a path. FileIsExist and
		/// FileIsListened below have no ProtoMember and are not saved.
		/// </summary>
		public ParticipantOffline()
		{
			GUID = Guid.NewGuid();
		}

		/// <summary>
		/// ПРИЛОЖЕНИЕ. Проверка существует ли файл на диске или путь истенный
		/// </summary>
		public bool FileIsExist { get; set; }

		/// <summary>
		/// ПРИЛОЖЕНИЕ. Проверка, открывался ли файл
		/// </summary>
		public bool FileIsListened { get; set; }
	}
}
