namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Class wich identify a user.
    /// </summary>
    [Serializable]
    public class UserIdentifier
    {
        private AccountType accountType;
        private string computerIdentifier;
        private string windowsUser;

        #region public properties
        /// <summary>
        /// Gets or sets the type of the account.
        /// </summary>
        /// <value>The type of the account.</value>
        public AccountType AccountType
        {
            get { return this.accountType; }
            set { this.accountType = value; }
        }

        /// <summary>
        /// Gets or sets the computer identifier.
        /// </summary>
        /// <value>The computer identifier.</value>
        public string ComputerIdentifier
        {
            get { return this.computerIdentifier; }
            set { this.computerIdentifier = value; }
        }

        /// <summary>
        /// Gets or sets the windows user.
        /// </summary>
        /// <value>The windows user.</value>
        public string WindowsUser
        {
            get { return this.windowsUser; }
            set { this.windowsUser = value; }
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"></see> that represents the current <see cref="T:System.Object"></see>.
        /// </returns>
        public override string ToString()
        {
            string returnedString;
            try
            {
                // Example: "jdoe (User) on PC1". A null user or computer identifier is printed as
                // empty text.
                returnedString = string.Format(CultureInfo.CurrentCulture, "{0} ({1}) on {2}", this.windowsUser, this.accountType, this.computerIdentifier);
            }
            catch (ArgumentNullException)
            {
                // Keeps ToString from throwing, in the same way as TrackingIdentifier.
                returnedString = string.Empty;
            }

            return returnedString;
        }
    }
}
