/*
 * Converts timestamp text written exactly as yyyy-MM-dd HH:mm:ss, using the invariant culture.
 */
using System;
using System.Globalization;

namespace LanreNex.Helper
{
    public static class DateTimeConverter
    {
        public static DateTime Convert(string datetime)
        {
            // The parse result is ignored, so null or malformed text returns DateTime.MinValue
            // instead of throwing.
            DateTime.TryParseExact(datetime, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime parsedTime);
            return parsedTime;
        }
    }
}
