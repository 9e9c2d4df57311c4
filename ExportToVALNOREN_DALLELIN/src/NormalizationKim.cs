/*
 * Pads a task number to eight characters: spaces are stripped, then zeros are prepended to any
 * result of one to seven characters.
 */
using System;

namespace ExportToVALNOREN_DALLELIN
{
    public class NormalizationKim
    {
        /// <summary>
        /// НОРМАЛИЗАЦИЯ Номера задании
        /// </summary>
        /// <param name="TaskNum"></param>
        /// <returns></returns>
        public string Normalization(string TaskNum)
        {
            TaskNum = TaskNum.Replace(" ", "");
            // Example: " 12 34" becomes "1234", length 4, so "00001234" is returned; an empty
            // result or one of eight or more characters comes back unchanged.
            if (TaskNum.Length == 1) TaskNum = "0000000" + TaskNum;
            else if (TaskNum.Length == 2) TaskNum = "000000" + TaskNum;
            else if (TaskNum.Length == 3) TaskNum = "00000" + TaskNum;
            else if (TaskNum.Length == 4) TaskNum = "0000" + TaskNum;
            else if (TaskNum.Length == 5) TaskNum = "000" + TaskNum;
            else if (TaskNum.Length == 6) TaskNum = "00" + TaskNum;
            else if (TaskNum.Length == 7) TaskNum = "0" + TaskNum;

            return TaskNum;
        }

    }
}
