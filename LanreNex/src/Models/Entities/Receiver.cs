/*
 * Describes a receiver of a package: the package id and name, the receiver name, and the XmlTask
 * entries in it.
 */
using LanreNex.Models.Abstract;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    public class Receiver: IReceiver
    {
        public int PackageID { get; set; }
        public string ReceiverName { get; set; }
        public string PackageName { get; set; }
        public List<XmlTask> Tasks { get; set; }
    }
}
