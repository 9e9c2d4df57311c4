/*
 * Names a receiver and a package by id and name, with the XmlTask list it holds.
 */
using LanreNex.Models.Entities;
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface IReceiver
    {
        int PackageID { get; set; }
        string ReceiverName { get; set; }
        string PackageName { get; set; }
        List<XmlTask> Tasks { get; set; }
    }
}
