namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    using System;
    using System.Globalization;
    using System.Text;

    /// <summary>
    /// Class which describes a Software Configuration.
    /// </summary>
    public class SoftwareConfiguration
    {
        #region members

        private string operatingSystem;
        private string operatingSystemSP;
        private string webBrowser;
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the operating system.
        /// </summary>
        /// <value>The operating system.</value>
        public string OperatingSystem
        {
            get { return this.operatingSystem; }
            set { this.operatingSystem = value; }
        }

        /// <summary>
        /// Gets or sets the operating system SP.
        /// </summary>
        /// <value>The operating system SP.</value>
        public string OperatingSystemSP
        {
            get { return this.operatingSystemSP; }
            set { this.operatingSystemSP = value; }
        }

        /// <summary>
        /// Gets or sets the web browser.
        /// </summary>
        /// <value>The web browser.</value>
        public string WebBrowser
        {
            get { return this.webBrowser; }
            set { this.webBrowser = value; }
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
            StringBuilder tempBuilder;
            string returnedString;

            try
            {
                tempBuilder = new StringBuilder();
                // Example: "OS Windows : SP1" followed by a new line. Null values print as empty
                // text.
                tempBuilder.AppendLine(string.Format(CultureInfo.CurrentCulture, "OS {0} : {1}", this.operatingSystem, this.operatingSystemSP));
                // AppendLine adds the platform new line, so the result always ends with one.
                tempBuilder.AppendLine(string.Format(CultureInfo.CurrentCulture, "Browser {0}", this.webBrowser));

                returnedString = tempBuilder.ToString();
            }
            catch (NullReferenceException)
            {
                // Nothing in the try block dereferences a possibly null field, so this fallback
                // only guards formatting.
                returnedString = string.Empty;
            }

            return returnedString;
        }
    }
}
