/*
 * Assigns the Stimulsoft report library's license key through the static StiLicense.Key property.
 */
using Stimulsoft.Base;

namespace LanreNex.Helper
{
    public static class ActivateLicenses
    {
        public static void StimulSoft()
        {
            // Устанавливаем ключ для Stimulsoft
            StiLicense.Key = "YOUR_STIMULSOFT_LICENSE_KEY";
        }
    }
}
