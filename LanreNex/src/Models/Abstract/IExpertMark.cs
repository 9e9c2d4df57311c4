/*
 * One mark, kept as a string, at a column and row position.
 */
namespace LanreNex.Models.Abstract
{
    public interface IExpertMark
    {
        int ColumnNumber { get; set; }
        int RowNumber { get; set; }
        string Mark { get; set; }
    }
}
