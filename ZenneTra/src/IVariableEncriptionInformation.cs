/*
 * Source of KIM-to-variant bindings and related lookups used when encrypting an electronic KIM;
 * Load must fill it before the queries return anything.
 */
using System;
using System.Collections.Generic;

namespace ZenneTra
{
    /// <summary>
    /// интерфейс источника данных о связках КИМ с вариантами для шифрации
    /// </summary>
    public interface IVariableEncriptionInformation
    {
        List<string> Load(string path);

        int GetRecordsCount();

        List<DateTime> GetDatesToSubjectList(int subject, int region);

        List<int> GetSubjectsList(List<int> variant);

        List<int> GetVariantList(int subject, int region, DateTime date);

        List<int> GetRegions();

        /// <summary>
        /// EKimAES.Encript calls this once per variant code and concatenates the results.
        /// </summary>
        List<Rsa.KimToVariant> GetKimToVariant(int variant, int region);

        string GetAnyForDateSubjectVariant(DateTime examDate, int subjectCode, int variantCode);

        List<string> GetFilesList();

        List<string> CheckKimNombers();
    }
}
