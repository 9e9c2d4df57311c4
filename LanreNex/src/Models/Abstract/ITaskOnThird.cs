/*
 * Describes a task by KIM number and identifier, with an optional MaskThird and expertise rows
 * held as int arrays.
 */
using System.Collections.Generic;

namespace LanreNex.Models.Abstract
{
    public interface ITaskOnThird
    {
        string KimNumber { get; set; }
        string Identifier { get; set; }
        int? MaskThird { get; set; }
        List<int[]> Expertise { get; set; }
    }
}
