namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification
{
    /// <summary>
    /// Type of user account.
    /// </summary>
    public enum AccountType
    {
        /// <summary>
        /// Administrator account.
        /// </summary>
        Administrator = 0, 

        /// <summary>
        /// Anonymous account.
        /// </summary>
        Anonymous = 1, 

        /// <summary>
        /// Guest account.
        /// </summary>
        Guest = 2, 

        /// <summary>
        /// Other type of account.
        /// </summary>
        Other = 3, 

        /// <summary>
        /// Power user account.
        /// </summary>
        PowerUser = 4, 

        /// <summary>
        /// Unknown account type.
        /// </summary>
        Unknown = 5, 

        /// <summary>
        /// Limited user account type.
        /// </summary>
        User = 6,
        /// <summary>
        /// System account.
        /// </summary>
        System = 7
    }
}
