/*
 * Declares server, login, password and database name for the PrintKim database connection.
 */
namespace LanreNex.Models.Abstract
{
    public interface IPrintKimDBSettings
    {
        string ServerName { get; set; }
        string ServerLogin { get; set; }
        string ServerPassword { get; set; }
        string DataBaseName { get; set; }
    }
}
