using System;

namespace PartSrvc.Models.Entities
{
    /// <summary>
    /// Данные для передачи плееру v5
    /// </summary>
    public class ComModelToPlayer
    {
        /// <summary>
        /// Номер КИМ
        /// </summary>
        public string KimNumber { get; set; }
        /// <summary>
        /// Id строки данных аудио ответа в Bolt
        /// </summary>
        public int AudioId { get; set; }
        /// <summary>
        /// Бинарные данные аудиофайла
        /// </summary>
        public byte[] AudioData { get; set; }
        /// <summary>
        /// This class has no protobuf attributes, so none of its members take part in the pack or
        /// part file format.
        /// </summary>
        public TimeSpan AudioDataLength { get; set; }
        public string Reserve1 { get; set; }
        public string Reserve2 { get; set; }
        public string Reserve3 { get; set; }
    }
}
