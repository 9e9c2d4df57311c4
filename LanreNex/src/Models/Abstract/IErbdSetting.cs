/*
 * Declares server name, login, password and database name for the Erbd database connection.
 */
namespace LanreNex.Models.Abstract
{
    public interface IErbdSetting
    {
        string ServerName { get; set; }
        string ServerLogin { get; set; }
        string ServerPassword { get; set; }
        string DataBaseName { get; set; }
    }
}
