/*
 * Declares one criterion: test type, subject code id, column number, and a top and bottom value
 * kept as strings.
 */
namespace LanreNex.Models.Abstract
{
    public interface ICriterion
    {
        int TestTypeCode { get; set; }
        int PrimarySubjectCodeId { get; set; }
        int ColumnNumber { get; set; }
        string Value1Top { get; set; }
        string Value2Bottom { get; set; }
    }
}
