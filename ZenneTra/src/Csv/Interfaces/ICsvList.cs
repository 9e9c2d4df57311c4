/*
 * Contract for a collection of CSV control-file records that can be loaded from and saved to a
 * path and queried for exam dates, subjects and variant codes. Load and Save report problems as
 * lists of messages, empty meaning success.
 */
using System;
using System.Collections.Generic;

namespace ZenneTra.Csv.Interfaces
{
    public interface ICsvList
    {
        List<ICsv> records { get; set; }
        List<string> Load(string path);
        List<string> Save(string path);

        /// <summary>
        /// Вернуть список дат проведения экзамена по указанному предмету и региону
        /// </summary>
        /// <param name="subject"></param>
        /// <param name="region"></param>
        /// <returns></returns>
        List<DateTime> GetDatesToSubjectList(int subject, int region);

        /// <summary>
        /// вернуть список предметов, соответствующих указанным кодам вариантов
        /// </summary>
        /// <param name="variant"></param>
        /// <returns></returns>
        List<int> GetSubjectsList(List<int> variant);

        /// <summary>
        /// Variant codes used for one subject in one region on one exam date.
        /// </summary>
        List<int> GetVariantList(int subject, int region, DateTime date);
    }
}
