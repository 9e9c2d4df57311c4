/*
 * Interfaces for the region where an exam is held and for its routing-sheet blanks; IRegion
 * requires a code and may have a name and a list of sets.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZenneTra.interfaces
{
    /// <summary>
    /// One BMO-1 routing sheet: its code within the set and its sheet number, which is stored as
    /// text.
    /// </summary>
    public interface IBlank
    {
        #region Properties

        /// <summary>
        /// Код бланка-маршрутного листа (Форма БМО-1) в пределах набора
        /// </summary>
        int NumInSet { get; set; }

        /// <summary>
        /// Номер листа БМО-1
        /// </summary>
        string Number { get; set; }

        #endregion Properties
    }

    /// <summary>
    /// Компонент, описывающий информацию о регионе, в котором проводится экзамен
    /// </summary>
    public interface IRegion
    {
        #region Properties

        /// <summary>
        /// код региона-проведения экзамена обязательный параметр
        /// </summary>
        int Code { get; set; }

        /// <summary>
        /// (опционально) - название региона проведения экзамена
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Sets of this region, each an ISet.
        /// </summary>
        List<ISet> Set { get; set; }

        #endregion Properties
    }
}
