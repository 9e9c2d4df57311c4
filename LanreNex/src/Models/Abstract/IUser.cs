/*
 * Describes a user by Guid, name, second name, surname, login and password.
 */
using System;

namespace LanreNex.Models.Abstract
{
    public interface IUser
    {
        Guid GUID { get; set; }
        string Name { get; set; }
        string Secondname { get; set; }
        string Surname { get; set; }
        string Login { get; set; }
        string Password { get; set; }
    }
}
