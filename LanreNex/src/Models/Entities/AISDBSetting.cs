/*
 * Holds connection settings for a database server: server name, login, password and database name.
 */
using LanreNex.Models.Abstract;

namespace LanreNex.Models.Entities
{
    public class AISDBSetting: IAISDBSetting
    {
        public string ServerName { get; set; }
        public string ServerLogin { get; set; }
        public string ServerPassword { get; set; }
        public string DataBaseName { get; set; }

        /// <summary>
        /// Every field starts as an empty string, so none of them is null before the settings are
        /// filled.
        /// </summary>
        public AISDBSetting()
        {
            ServerName = "";
            ServerLogin = "";
            ServerPassword = "";
            DataBaseName = "";
        }
    }
}
