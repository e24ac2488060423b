// Stand-in for the FlexNet Connect client library (FlxDotNetClient and its FlxConnectClient
// interface). The update server is not rebuilt: a product registered here has no server to ask,
// so asking it for notifications throws ExternalCommException.
namespace FlxDotNetClient
{
    using System.Collections.Generic;
    using System.IO;
    using System.Net;
    using FlxConnectClient;

    public interface IComm
    {
        bool ProxyUseDefaultCredentials { get; set; }

        string ProxyServer { get; set; }

        ICredentials ProxyCredentials { get; set; }
    }

    public interface IConnect
    {
        string Version { get; }

        string StoragePath { get; }
    }

    public interface IProduct
    {
        string NotificationServer { get; set; }

        IComm Comm { get; }

        List<INotification> NotificationCollectionCreate(bool refresh);
    }

    public static class CommFactory
    {
        public static IComm Create()
        {
            return new Comm();
        }
    }

    public static class ConnectFactory
    {
        /// <summary>
        /// A client keeping its registered products under the given storage folder.
        /// </summary>
        public static IConnect GetConnect(string connectId, string storagePath)
        {
            Directory.CreateDirectory(storagePath);
            return new Connect(connectId, storagePath);
        }
    }

    internal sealed class Comm : IComm
    {
        public bool ProxyUseDefaultCredentials { get; set; }

        public string ProxyServer { get; set; }

        public ICredentials ProxyCredentials { get; set; }
    }

    internal sealed class Connect : IConnect, IClient
    {
        private readonly Dictionary<string, IProduct> products = new Dictionary<string, IProduct>();

        internal Connect(string connectId, string storagePath)
        {
            this.ClientId = connectId;
            this.StoragePath = storagePath;
        }

        public string Version
        {
            get { return typeof(Connect).Assembly.GetName().Version.ToString(); }
        }

        public string StoragePath { get; private set; }

        public string ClientId { get; private set; }

        public IProduct GetProduct(string productCode)
        {
            IProduct product;
            this.products.TryGetValue(productCode, out product);
            return product;
        }

        public IProduct RegisterProduct(string productCode, string version, string language, string platform)
        {
            IProduct product = new Product();
            this.products[productCode] = product;
            return product;
        }
    }

    internal sealed class Product : IProduct
    {
        private readonly IComm comm = new Comm();

        public string NotificationServer { get; set; }

        public IComm Comm
        {
            get { return this.comm; }
        }

        public List<INotification> NotificationCollectionCreate(bool refresh)
        {
            throw new ExternalCommException("No update server is available to " + this.NotificationServer);
        }
    }
}

namespace FlxConnectClient
{
    using FlxDotNetClient;

    public interface IClient
    {
        string ClientId { get; }

        IProduct GetProduct(string productCode);

        IProduct RegisterProduct(string productCode, string version, string language, string platform);
    }
}
