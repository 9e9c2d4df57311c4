/*
 * Validates and converts expert marks. ToSqlConvert turns a mark into SQL literal text.
 * GetExpertMark and CheckExpertMark both go through Check, which builds an ExpertMark only when
 * the row and column parse as ints and the mark is non-empty.
 */
using LanreNex.Models.Abstract;
using LanreNex.Models.Entities;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace LanreNex.Helper
{
    public static class ExpertMarkConverter
    {
        public static string ToSqlConvert(string mark)
        {
            // Null, empty, or a mark made only of X characters gives "null". For example, "XX"
            // becomes "null" while "2X" stays "2X".
            return string.IsNullOrEmpty(mark)
                ? "null"
                : string.IsNullOrEmpty(mark.Replace("X", "")) ? "null" : mark;
        }
        public static IExpertMark GetExpertMark(string row, string col, string mark)
        {
            return Check(row, col, mark);
        }
        public static bool CheckExpertMark(IExpertMark mark)
        {
            // The numbers are turned back into strings and always parse again, so the result
            // depends only on Mark being non-empty.
            if (Check(mark.RowNumber.ToString(), mark.ColumnNumber.ToString(), mark.Mark) != null)
                return true;
            else
                return false;
        }
        private static IExpertMark Check(string row, string col, string mark)
        {
            IExpertMark expertMark = null;
            bool hasError = false;
            int rowNumber, columnNumber;
            string markValue = "";
            // All three checks run even after one fails. Any failure leaves the result null.
            if (!int.TryParse(row, out rowNumber))
                hasError = true;
            if (!int.TryParse(col, out columnNumber))
                hasError = true;
            if (string.IsNullOrEmpty(mark))
                hasError = true;
            else
                markValue = mark;
            if (!hasError)
                expertMark = new ExpertMark
                {
                    RowNumber = rowNumber,
                    ColumnNumber = columnNumber,
                    Mark = markValue
                };
            return expertMark;
        }
    }
    public static class MarksConverter
    {
        public static void DataReadToExpertMarks(SqlDataReader dataRead, IList<Criterion> criteries)
        {
        }
    }
}
