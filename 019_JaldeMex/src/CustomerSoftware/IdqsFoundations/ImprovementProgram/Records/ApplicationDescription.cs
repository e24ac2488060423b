namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    using System.Globalization;

    /// <summary>
    /// Class which describes an Application.
    /// </summary>
    public class ApplicationDescription
    {
        #region members
        private string name;
        private string version;
        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name of the application.</value>
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the version.
        /// </summary>
        /// <value>The version of the application.</value>
        public string Version
        {
            get { return this.version; }
            set { this.version = value; }
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
        /// </returns>
        public override string ToString()
        {
            // Without a name the description is empty even when a version is set; a null version
            // with a name prints as "Name : ".
            string returned = string.Empty;
            if (name != null)
            {
                returned = string.Format(CultureInfo.CurrentCulture, "{0} : {1}", name, version);
            }

            return returned;
        }
    }
}
