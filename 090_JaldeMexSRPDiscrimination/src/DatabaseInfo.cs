namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Only the path and credentials of the database, without the regulation area or culture that
    /// the session settings carry.
    /// </summary>
    public class DatabaseInfo : IDatabaseInfo
    {
        public string Path { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }
    }
}
