using System;
using System.Configuration;

namespace LanreNex
{
    /// <summary>
    /// Station settings. StationModuleMode and ProjectCode come from the program's configuration
    /// (appSettings), 0 when absent.
    /// </summary>
    public static class CommonSettings
    {
        public static int StationModuleMode { get; set; } = ReadSetting("StationModuleMode");
        public static int ProjectCode { get; set; } = ReadSetting("ProjectCode");
        public static int CurrentYear => DateTime.Now.Year;
        public static int BlankCCode => (int)Enums.EnumCollections.BlankType.C;

        private static int ReadSetting(string key)
        {
            int.TryParse(ConfigurationManager.AppSettings[key], out int value);
            return value;
        }
    }

    /// <summary>
    /// Values of CommonSettings.StationModuleMode.
    /// </summary>
    public static class StationMode
    {
        public const int AutomaticSettingUp = 0;
        public const int OfflineCollector = 1;
    }
}
