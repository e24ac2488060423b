// Stand-in: see RenravelDataCollector.cs.
namespace JaldeMex.RenravelDataCollectorBrick
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.IO;
    using System.Net;
    using System.Text;

    /// <summary>
    /// Profile entries (group, name, value) of one product, uploaded to the collector server.
    /// </summary>
    public class RenravelDataCollectorProfile
    {
        private readonly List<string> entries = new List<string>();

        private readonly DirectoryInfo storageFolder;

        private readonly Guid productCode;

        private readonly string productVersion;

        private readonly string proxyAddress;

        private readonly NetworkCredential proxyCredential;

        internal RenravelDataCollectorProfile(DirectoryInfo storageFolder, Guid productCode, string productVersion, string proxyAddress, NetworkCredential proxyCredential)
        {
            this.storageFolder = storageFolder;
            this.productCode = productCode;
            this.productVersion = productVersion;
            this.proxyAddress = proxyAddress;
            this.proxyCredential = proxyCredential;
        }

        /// <summary>
        /// URL of the collector server, from the setting RenravelDataCollectorServerUrl.
        /// </summary>
        public static string GetServerUrl()
        {
            return ConfigurationManager.AppSettings["RenravelDataCollectorServerUrl"] ?? "http://127.0.0.1:8080/";
        }

        public void CreateProfileData(string group, string name, string value)
        {
            if (string.IsNullOrEmpty(group) || string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("A profile entry needs a group and a name.");
            }

            this.entries.Add(group + "\t" + name + "\t" + value);
        }

        /// <summary>
        /// Posts the entries for this product and version; they are also written to the storage
        /// folder. With clearAfterUpload the entries are dropped once the server took them.
        /// </summary>
        public void UploadProfileData(bool clearAfterUpload)
        {
            this.storageFolder.Create();
            string body = string.Join("\n", this.entries);
            File.WriteAllText(Path.Combine(this.storageFolder.FullName, "profile.txt"), body, Encoding.UTF8);

            using (WebClient client = new WebClient())
            {
                if (!string.IsNullOrEmpty(this.proxyAddress))
                {
                    client.Proxy = new WebProxy(this.proxyAddress) { Credentials = this.proxyCredential };
                }

                client.Encoding = Encoding.UTF8;
                client.UploadString(GetServerUrl().TrimEnd('/') + "/profile/" + this.productCode.ToString("D") + "/" + Uri.EscapeDataString(this.productVersion ?? string.Empty), body);
            }

            if (clearAfterUpload)
            {
                this.entries.Clear();
            }
        }
    }
}
