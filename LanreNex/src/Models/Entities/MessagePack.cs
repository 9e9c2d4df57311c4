namespace LanreNex.Models.Entities
{
    /// <summary>
    /// Result of a checking-system call: Flag set means an error, told by Message; Reserve carries
    /// an extra value for the caller.
    /// </summary>
    public class MessagePack
    {
        public bool Flag { get; set; }
        public string Message { get; set; }
        public string Reserve { get; set; }
    }
}
