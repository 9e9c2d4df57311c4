/*
 * One short answer value for a task, keyed by task id and position, with an integer exported flag.
 */
namespace LanreNex.Models.Entities
{
    public class ShortAnswer
    {
        public int Id { get; set; }
        public int TaskId { get; set; }
        public int Position { get; set; }
        public int Exported { get; set; }
        public string Value { get; set; }
    }
}
