/*
 * A user account record: a Guid, three name parts, login and password, without serialization
 * attributes.
 */
using LanreNex.Models.Abstract;
using System;

namespace LanreNex.Models.Entities
{
    public class User : IUser
    {
        public Guid GUID { get; set; }
        public string Name { get; set; }
        public string Secondname { get; set; }
        public string Surname { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
    }
}
