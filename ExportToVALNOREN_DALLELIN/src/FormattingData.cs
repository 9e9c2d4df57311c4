/*
 * Left-pads one- to three-character codes with zeros to four characters.
 */
namespace ExportToVALNOREN_DALLELIN
{
    public class FormattingData
    {
        public string AudPpe(string Code)
        {
            // For example, "7" becomes "0007"; empty or longer codes return unchanged.
            if (Code.Length == 1) Code = "000" + Code;
            else
                if (Code.Length == 2) Code = "00" + Code;
            else
                    if (Code.Length == 3) Code = "0" + Code;
            return Code;
        }
    }
}
