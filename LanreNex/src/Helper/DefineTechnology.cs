using LanreNex.Enums;
using System.Linq;

namespace LanreNex.Helper
{
    public static class DefineTechnology
    {
        /// <summary>
        /// Subject codes are hard-coded; 25 appears in both the koge list and the dallelin list.
        /// </summary>
        private static int[] oralSubjectCodes = { 29, 30, 31, 33 };
        private static int[] kogeSubjectCodes = { 23, 25, 28 };
        private static int[] dallelinSubjectCodes = { 5, 25 };
        /// <summary>
        /// Returns 2 for oral subject codes and 1 for all others; GetProtocolType reads 2 as Oral.
        /// </summary>
        public static int DefineProtocolType(int subjectCode)
        {
            return oralSubjectCodes.Count(x => x == subjectCode) == 0 ? 1 : 2;
        }
        public static EnumCollections.ProtocolType GetProtocolType(int protocolType)
        {
            // Any value other than 2, including 0, maps to Classic (the written protocol).
            return protocolType == 2 ? EnumCollections.ProtocolType.Oral : EnumCollections.ProtocolType.Classic;
        }
        public static bool IsOral(int subjectCode)
        {
            return oralSubjectCodes.Count(x => x == subjectCode) > 0;
        }
        public static bool IsKoge(int subjectCode)
        {
            return kogeSubjectCodes.Count(x => x == subjectCode) > 0;
        }

        public static bool IsDallelin(int subjectCode)
        {
            return dallelinSubjectCodes.Count(x => x == subjectCode) > 0;
        }
    }
}
