/*
 * Holds a task's KIM number and identifier for a third check, with an optional MaskThird value and
 * expertise marks as integer arrays.
 */
using LanreNex.Models.Abstract;
using System.Collections.Generic;

namespace LanreNex.Models.Entities
{
    public class TaskOnThird : ITaskOnThird
    {
        public string KimNumber { get; set; }
        public string Identifier { get; set; }
        public int? MaskThird { get; set; }
        public List<int[]> Expertise { get; set; }
    }
}
