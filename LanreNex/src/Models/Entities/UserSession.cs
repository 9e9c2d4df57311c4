/*
 * Records one user session: exam and user Guids, station and task ids, computer name, login and
 * creation time.
 */
using LanreNex.Models.Abstract;
using System;

namespace LanreNex.Models.Entities
{
    public class UserSession : IUserSession
    {
        public int Id { get; set; }
        public Guid ExamId { get; set; }
        public Guid UserId { get; set; }
        public int StationId { get; set; }
        public int TaskId { get; set; }
        public string ComputerName { get; set; }
        public string Login { get; set; }
        public DateTime CreateDate { get; set; }
    }
}
