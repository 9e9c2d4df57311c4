/*
 * Builds and checks the numeric codes of a KIM. GenerateEan13 fills a 13-digit array in a fixed
 * order: positions 0–2 from CommonSettings, two subject-code digits, the lowest seven KIM digits,
 * then an EAN-13 check digit. CheckCRC tests the check digit held in the last digit of an
 * eight-digit KIM number. NormalizationKim pads KIM text to eight digits, and
 * GetKimNumberFromBarcode cuts the seven KIM digits back out of a 13-character barcode.
 */
using System;
using System.Linq;

namespace LanreNex.Helper
{
    public static class KimComputations
    {
        public static string GetEan13(int kimNum, Enums.EnumCollections.Subjects subject)
        {
            // Both limits are inclusive: 10 and 99999999 pass, and 9 throws.
            if (kimNum < 10 || kimNum > 99999999)
                throw new Exception("Номер КИМ должен быть в диапазоне от 10 до 99999999");
            return GenerateEan13(kimNum, subject);
        }

        public static string GetEan13(string kimNum, Enums.EnumCollections.Subjects subject)
        {
            // Spaces are removed first.
            kimNum = kimNum.Replace(" ", String.Empty);
            // Only the character count is checked here, not the value. Int32.Parse then throws on
            // any non-digit character.
            if (kimNum.Length < 2 || kimNum.Length > 8)
                throw new Exception("Номер КИМ должен быть в диапазоне от 10 до 99999999");
            return GenerateEan13(Int32.Parse(kimNum), subject);
        }

        private static string GenerateEan13(int kimNum, Enums.EnumCollections.Subjects subject)
        {
            int[] result = new int[13];
            result[0] = CommonSettings.ProjectCode;
            result[1] = CommonSettings.CurrentYear % 10;
            result[2] = CommonSettings.BlankCCode;
            // The order of these calls matters: the check-digit step reads positions 0–11, so it
            // must run last.
            GetSubjectCodeByArray(subject, ref result);
            GetKimNumberByArray(kimNum, ref result);
            GetEan13CRC(ref result);
            return string.Join(String.Empty, result);
        }

        private static void GetSubjectCodeByArray(Enums.EnumCollections.Subjects subject, ref int[] result)
        {
            // Subject 7 gives 0,7 and subject 42 gives 4,2 in positions 3 and 4.
            if ((int)subject < 10)
            {
                result[3] = 0;
                result[4] = (int)subject;
            }
            else if ((int)subject > 9 && (int)subject < 100)
            {
                result[3] = (int)subject / 10;
                result[4] = (int)subject % 10;
            }
            else throw new Exception("Код предмета > 99");
        }

        private static void GetKimNumberByArray(int kimNum, ref int[] result)
        {
            // Digits are written least significant first, from position 11 down to 5. For example,
            // 1234567 yields 1,2,3,4,5,6,7 in positions 5–11.
            for (int i = 0; i < 7; i++)
                result[11 - i] = (int)Math.Truncate(kimNum / Math.Pow(10, i) % 10);
        }

        private static void GetEan13CRC(ref int[] r)
        {
            // Even positions weigh 1 and odd positions weigh 3. A sum of 57 gives check digit 3,
            // and a sum of 60 gives 0.
            int sum = r[10] + r[8] + r[6] + r[4] + r[2] + r[0] + 3 * (r[11] + r[9] + r[7] + r[5] + r[3] + r[1]);
            int crc = sum % 10;
            r[12] = crc == 0 ? 0 : 10 - crc;
        }

        public static Boolean CheckCRC(int kimNum)
        {
            int[] result = new int[8];

            for (int i = 0; i < result.Length; i++)
            {
                result[i] = (int)Math.Truncate(kimNum / Math.Pow(10, i) % 10);
            }

            int sum = result[2] + result[4] + result[6] + 3 * (result[1] + result[3] + result[5] + result[7]);

            int mod = sum;
            while (mod % 10 > 0)
            {
                mod++;
            }

            // For 12345670 the sum is 6+4+2+3·(7+5+3+1)=60, which is already a multiple of ten, so
            // a last digit of 0 passes.
            return result[0] == mod - sum;
        }

        public static string NormalizationKim(string kimNum)
        {
            kimNum = kimNum.Replace(" ", String.Empty);
            // Pads on the left to eight characters, so "123" becomes "00000123". Empty text, or
            // text of eight or more characters, is returned with only its spaces removed.
            if (kimNum.Length == 1) kimNum = "0000000" + kimNum;
            else if (kimNum.Length == 2) kimNum = "000000" + kimNum;
            else if (kimNum.Length == 3) kimNum = "00000" + kimNum;
            else if (kimNum.Length == 4) kimNum = "0000" + kimNum;
            else if (kimNum.Length == 5) kimNum = "000" + kimNum;
            else if (kimNum.Length == 6) kimNum = "00" + kimNum;
            else if (kimNum.Length == 7) kimNum = "0" + kimNum;
            return kimNum;
        }

        public static string GetKimNumberFromBarcode(string Barcode)
        {
            // Positions 5–11 are where GenerateEan13 writes the KIM digits.
            if (Barcode.Length == 13)
                return Barcode.Substring(5, 7);
            else
                return Barcode;
        }
    }
}
