namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// This interface represents the database info present in SRP.
    /// </summary>
    public interface IDatabaseInfo
    {
        /// <summary>
        /// Gets or sets the database access path.
        /// </summary>
        string Path { set; get; }

        /// <summary>
        /// Gets or sets the user name used to log in the database.
        /// </summary>
        string UserName { set; get; }

        /// <summary>
        /// Gets or sets the database password used to log in the database.
        /// </summary>
        string Password { set; get; }
    }
}
