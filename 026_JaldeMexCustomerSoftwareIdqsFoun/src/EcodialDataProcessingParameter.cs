namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Gathers the information needed for building the project data processing.
    /// </summary>
    public class EcodialDataProcessingParameter
    {
        /// <summary>
        /// Values are stored as given; the culture must be a valid culture name, because the
        /// processing builds a CultureInfo from it.
        /// </summary>
        public EcodialDataProcessingParameter(string email, string zipCode, string country, string version, string culture, string ipAddress)
        {
            this.Email = email;
            this.ZipCode = zipCode;
            this.Country = country;
            this.Version = version;
            this.Culture = culture;
            this.ClientIPAddress = ipAddress;
        }

        /// <summary>
        /// Gets the email.
        /// </summary>
        /// <value>The email.</value>
        public string Email { get; private set; }

        /// <summary>
        /// Gets the zip code.
        /// </summary>
        /// <value>The zip code.</value>
        public string ZipCode { get; private set; }

        /// <summary>
        /// Gets the country.
        /// </summary>
        /// <value>The country.</value>
        public string Country { get; private set; }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <value>The version.</value>
        public string Version { get; private set; }

        /// <summary>
        /// Gets the culture.
        /// </summary>
        /// <value>The culture.</value>
        public string Culture { get; private set; }

        /// <summary>
        /// Gets the client IP address.
        /// </summary>
        /// <value>The client IP address.</value>
        public string ClientIPAddress { get; private set; }
    }
}
