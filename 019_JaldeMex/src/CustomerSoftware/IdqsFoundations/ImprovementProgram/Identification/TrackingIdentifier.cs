namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Identification
{
    using System;
    using System.Globalization;

    /// <summary>
    /// Class that represents the identification of the tracker.
    /// </summary>
    [Serializable]
    public class TrackingIdentifier
    {
        private ApplicationIdentifier applicationId;
        private UserIdentifier userId;

        #region public properties

        /// <summary>
        /// Gets or sets the application id.
        /// </summary>
        /// <value>The application id.</value>
        public ApplicationIdentifier ApplicationId
        {
            get { return this.applicationId; }
            set { this.applicationId = value; }
        }

        /// <summary>
        /// Gets or sets the user id.
        /// </summary>
        /// <value>The user id.</value>
        public UserIdentifier UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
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
                // A null id or user id is formatted as an empty string by string.Format, so the
                // catch below does not run for null members.
                returnedString = string.Format(CultureInfo.CurrentCulture, "Application Id: {0} \n User Id: {1}", this.applicationId, this.userId);
            }
            catch (ArgumentNullException)
            {
                // Falls back to an empty string so that ToString never throws for this record.
                returnedString = string.Empty;
            }

            return returnedString;
        }
    }
}
