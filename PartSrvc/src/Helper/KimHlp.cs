using System;
using System.Linq;

namespace KimHlp
{
    public static class KimResolve
    {
        /// <summary>
        /// Same rule as LanreNex KimComputations.NormalizationKim: spaces removed, then 1 to 7
        /// characters are left-padded with zeros to 8; empty or longer strings stay as they are.
        /// </summary>
        public static string NormalizationKim(string kimNum)
        {
            kimNum = kimNum.Replace(" ", String.Empty);
            return kimNum.Length > 0 && kimNum.Length < 8 ? kimNum.PadLeft(8, '0') : kimNum;
        }
    }

    public static class SubjectResolve
    {
        /// <summary>
        /// Computer-based (КЕГЭ) subjects, as DefineTechnology lists them.
        /// </summary>
        private static int[] kogeSubjectCodes = { 23, 25, 28 };

        /// <summary>
        /// True when the subject's expanded answers go on answer sheet C.
        /// </summary>
        public static bool UseBlankC(int subjectCode)
        {
            return !kogeSubjectCodes.Contains(subjectCode);
        }
    }
}
