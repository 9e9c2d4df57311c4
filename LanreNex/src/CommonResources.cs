namespace LanreNex
{
    public static class CommonResources
    {
        /// <summary>
        /// Prefix of the Analysis project databases on the checking server.
        /// </summary>
        public const string DbName = "Analysis";
    }
}
