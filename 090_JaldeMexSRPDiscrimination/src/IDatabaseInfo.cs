namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// Connection details passed to IDiscriminationManager.Open, with the password stored as plain
    /// text.
    /// </summary>
    public interface IDatabaseInfo
    {
        string Path
        {
            get;
            set;
        }

        string UserName
        {
            get;
            set;
        }

        string Password
        {
            get;
            set;
        }

    }
}
