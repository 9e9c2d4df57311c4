/*
 * Records one user session: id, exam and user Guids, station and task ids, computer name, login
 * and creation time. StationId is an int here, while IRbdStation and ITask use a Guid for
 * stations.
 */
using System;

namespace LanreNex.Models.Abstract
{
    public interface IUserSession
    {
        int Id { get; set; }
        Guid ExamId { get; set; }
        Guid UserId { get; set; }
        int StationId { get; set; }
        int TaskId { get; set; }
        string ComputerName { get; set; }
        string Login { get; set; }
        DateTime CreateDate { get; set; }
    }
}
