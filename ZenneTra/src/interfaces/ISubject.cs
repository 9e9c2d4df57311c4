/*
 * Describes the print-order hierarchy: an order holds exam technology codes, each code holds
 * exams, and each exam lists the regions described in IRegion. IExam keeps its date as text in
 * dd.mm.yyyy form, unlike the DateTime used by the CSV records and variants.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZenneTra.interfaces
{
    /// <summary>
    /// компонент, описывающий параметры контрольно- измерительного материала по выбранному общеобразовательному предмету.
    /// </summary>
    public interface IExam
    {
        #region Properties

        /// <summary>
        /// код предмета
        /// </summary>
        int SubjectCode { get; set; }

        /// <summary>
        /// дата проведения экзамена дата указывается в формате dd.mm.yyyy
        /// </summary>
        string ExamDate { get; set; }

        /// <summary>
        /// вид проведения экзамена (пока не реализовано)
        /// </summary>
        int ExamType { get; set; }

        /// <summary>
        /// обязательный атрибут, установленный значением в соответствии со справочником id 10005
        /// </summary>
        int ParallelCode { get; set; }

        /// <summary>
        /// наименование предмета (обязательный атрибут)
        /// </summary>
        string SubjectName { get; set; }

        /// <summary>
        /// номер часового пояса на который настроены принтеры
        /// </summary>
        int ZoneCode { get; set; }

        /// <summary>
        /// Regions taking this exam, each with its code, optional name and sets.
        /// </summary>
        List<IRegion> regions { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// компонент, описывающий экзаменационные технологические коды в разрезе одного региона экзаменов
    /// </summary>
    public interface IExamTechnologyCode
    {
        #region Properties

        /// <summary>
        /// атрибут уникальный код экзамена, присваиваемый системой при создании или дополнении комплекта
        /// </summary>
        int Code { get; set; }

        /// <summary>
        /// Exams grouped under this technology code.
        /// </summary>
        List<IExam> exam { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Компонент, описывающий общеобразовательные предметы в разрезе одного порядка печати.
    /// </summary>
    public interface IOrder
    {
        #region Properties

        /// <summary>
        /// id порядка печати генерируется на клиенте автоматиическии с учетом разделителя
        /// </summary>
        int PressOrderID { get; set; }

        /// <summary>
        /// код типа тестирования
        /// </summary>
        int TestTypeCode { get; set; }

        /// <summary>
        /// Technology codes grouped under this print order.
        /// </summary>
        List<IExamTechnologyCode> examTechnologyCode { get; set; }

        #endregion Properties
    }
}
