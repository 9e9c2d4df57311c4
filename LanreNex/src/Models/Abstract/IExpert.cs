/*
 * Describes an expert: Guid, ExpertTRID, full name, document series and number, login and
 * password, EnableUser as an int, and a ThirdCheck flag.
 */
using System;

namespace LanreNex.Models.Abstract
{
    public interface IExpert
    {
        Guid GUID { get; set; }
        int ExpertTRID { get; set; }
        string Name { get; set; }
        string Secondname { get; set; }
        string Surname { get; set; }
        string DocumentSeries { get; set; }
        string DocumentNumber { get; set; }
        string Login { get; set; }
        string Password { get; set; }
        int EnableUser { get; set; }
        bool ThirdCheck { get; set; }
    }
}
