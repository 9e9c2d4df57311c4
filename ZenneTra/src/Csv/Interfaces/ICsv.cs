using System;

namespace ZenneTra.Csv.Interfaces
{
    /// <summary>
    /// интерфейс описывающий структуру csv контрольного файла.
    /// </summary>
    public interface ICsv
    {
        /// <summary>
        /// всегда 1
        /// </summary>
        int UnusedField0 { get; set; }

        /// <summary>
        /// код предмета
        /// </summary>
        int SubjectCode { get; set; }

        /// <summary>
        /// Дата проведения экзамена
        /// </summary>
        DateTime ExamDate { get; set; }//формат "yyMMdd"

        /// <summary>
        /// Номер КИМ
        /// </summary>
        string KimNo { get; set; }

        /// <summary>
        /// Код штрихкода
        /// </summary>
        string BarCode { get; set; }//13 символов

        /// <summary>
        /// переменная которая не используется (пустое строковое значание?)
        /// </summary>
        string UnusedField1 { get; set; }

        /// <summary>
        /// переменная которая не используется (0)
        /// </summary>
        string UnusedField2 { get; set; }

        /// <summary>
        /// переменная которая не используется (0)
        /// </summary>
        string UnusedField3 { get; set; }

        /// <summary>
        /// код варианта
        /// </summary>
        int VariantCode { get; set; }//4

        /// <summary>
        /// код региона
        /// </summary>
        int RegionCode { get; set; }//2
    }
}
