// Stand-in: the usage-data collector client of the update server. The server is not rebuilt; this
// plain client keeps the profile entries of one product and posts them, one "group<TAB>name<TAB>value"
// line each, to the URL that the setting RenravelDataCollectorServerUrl names (this machine by default).
namespace JaldeMex.RenravelDataCollectorBrick
{
    using System;
    using System.IO;
    using System.Net;

    /// <summary>
    /// Collects usage data of one product version, kept in a storage folder of its own.
    /// </summary>
    public class RenravelDataCollector
    {
        public RenravelDataCollector(DirectoryInfo storageFolder, Guid productCode, string productVersion, string proxyAddress, NetworkCredential proxyCredential)
        {
            this.Profile = new RenravelDataCollectorProfile(storageFolder, productCode, productVersion, proxyAddress, proxyCredential);
        }

        /// <summary>
        /// The profile data of the product.
        /// </summary>
        public RenravelDataCollectorProfile Profile { get; private set; }
    }
}
