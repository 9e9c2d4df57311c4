/*
 * Declares settable properties for a string number, an integer variant and a list of IBlank
 * entries.
 */
using System.Collections.Generic;

namespace ZenneTra.interfaces
{
    public interface ISet
    {
        string Number { get; set; }
        int Variant { get; set; }
        List<IBlank> Blank { get; set; }
    }
}
