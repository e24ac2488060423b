using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration.Properties;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    /// <summary>
    /// Builds what the registration web site receives: the registration form data, the unique id
    /// of this computer and the key validation and version update addresses. The site addresses
    /// come from the settings.
    /// </summary>
    public class RegistrationService : IRegistrationService
    {
        // Length of the unique id that a machine-locked key carries.
        private const int UniqueIdLength = 12;

        private readonly string applicationId;
        private readonly int secureKey;
        private readonly string language;
        private readonly string regVersion;
        private byte[] postData;

        public RegistrationService(string applicationId, int secureKey, string language, string regVersion)
        {
            if (string.IsNullOrEmpty(applicationId))
            {
                throw new ArgumentNullException("applicationId");
            }

            this.applicationId = applicationId;
            this.secureKey = secureKey;
            this.language = language;
            this.regVersion = regVersion;
            this.RegistrationWebsitePost = new Uri(Settings.Default.RegistrationWebsitePost);
            this.RegistrationWebsiteGet = new Uri(Settings.Default.RegistrationWebsiteGet);
            this.KeyValidationWebsiteGet = new Uri(Settings.Default.KeyValidationWebsiteGet);
        }

        public Uri RegistrationWebsitePost { get; set; }

        public Uri RegistrationWebsiteGet { get; set; }

        public Uri KeyValidationWebsiteGet { get; set; }

        /// <summary>
        /// The form data posted to the registration site: the data given to
        /// <see cref="InitializePostData"/>, else the application, version, language and unique id.
        /// </summary>
        public byte[] GetPostData()
        {
            if (this.postData == null)
            {
                this.postData = Encoding.UTF8.GetBytes(BuildQuery(this.CommonParameters()));
            }

            return this.postData;
        }

        [Obsolete("Post data are now initialized from common repository", false)]
        public byte[] InitializePostData(string name, string firstName, string code, string email, string firm, string address, string country, string city, string postalCode, string business, string size)
        {
            List<KeyValuePair<string, string>> parameters = this.CommonParameters();
            parameters.Add(new KeyValuePair<string, string>("name", name));
            parameters.Add(new KeyValuePair<string, string>("firstName", firstName));
            parameters.Add(new KeyValuePair<string, string>("code", code));
            parameters.Add(new KeyValuePair<string, string>("email", email));
            parameters.Add(new KeyValuePair<string, string>("firm", firm));
            parameters.Add(new KeyValuePair<string, string>("address", address));
            parameters.Add(new KeyValuePair<string, string>("country", country));
            parameters.Add(new KeyValuePair<string, string>("city", city));
            parameters.Add(new KeyValuePair<string, string>("postalCode", postalCode));
            parameters.Add(new KeyValuePair<string, string>("business", business));
            parameters.Add(new KeyValuePair<string, string>("size", size));
            this.postData = Encoding.UTF8.GetBytes(BuildQuery(parameters));
            return this.postData;
        }

        /// <summary>
        /// The id of this computer that a machine-locked key must carry: 12 upper-case hexadecimal
        /// characters derived from the machine name.
        /// </summary>
        public string BuildUniqueId()
        {
            using (SHA256 sha = SHA256.Create())
            {
                byte[] hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName.ToUpperInvariant()));
                StringBuilder id = new StringBuilder();
                for (int i = 0; id.Length < UniqueIdLength; i++)
                {
                    id.Append(hash[i].ToString("X2", CultureInfo.InvariantCulture));
                }

                return id.ToString(0, UniqueIdLength);
            }
        }

        public Uri BuildCompleteKeyValidationWebsiteGet(bool validate, string key)
        {
            List<KeyValuePair<string, string>> parameters = this.CommonParameters();
            parameters.Add(new KeyValuePair<string, string>("key", key));
            parameters.Add(new KeyValuePair<string, string>("validate", validate.ToString(CultureInfo.InvariantCulture)));
            return new UriBuilder(this.KeyValidationWebsiteGet) { Query = BuildQuery(parameters) }.Uri;
        }

        public Uri BuildCompleteKeyVersionUpdateWebsiteGet(string key)
        {
            List<KeyValuePair<string, string>> parameters = this.CommonParameters();
            parameters.Add(new KeyValuePair<string, string>("key", key));
            parameters.Add(new KeyValuePair<string, string>("versionUpdate", true.ToString(CultureInfo.InvariantCulture)));
            return new UriBuilder(this.KeyValidationWebsiteGet) { Query = BuildQuery(parameters) }.Uri;
        }

        private List<KeyValuePair<string, string>> CommonParameters()
        {
            List<KeyValuePair<string, string>> parameters = new List<KeyValuePair<string, string>>();
            parameters.Add(new KeyValuePair<string, string>("appId", this.applicationId));
            parameters.Add(new KeyValuePair<string, string>("secureKey", this.secureKey.ToString(CultureInfo.InvariantCulture)));
            parameters.Add(new KeyValuePair<string, string>("version", this.regVersion));
            parameters.Add(new KeyValuePair<string, string>("language", this.language));
            parameters.Add(new KeyValuePair<string, string>("uniqueId", this.BuildUniqueId()));
            return parameters;
        }

        private static string BuildQuery(IEnumerable<KeyValuePair<string, string>> parameters)
        {
            StringBuilder query = new StringBuilder();
            foreach (KeyValuePair<string, string> parameter in parameters)
            {
                if (query.Length > 0)
                {
                    query.Append('&');
                }

                query.Append(Uri.EscapeDataString(parameter.Key)).Append('=').Append(Uri.EscapeDataString(parameter.Value ?? string.Empty));
            }

            return query.ToString();
        }
    }
}
