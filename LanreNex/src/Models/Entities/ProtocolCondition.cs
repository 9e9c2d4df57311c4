/*
 * Pairs a numeric protocol condition id with its text description.
 */
namespace LanreNex.Models.Entities
{
    public class ProtocolCondition
    {
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
