using System;
using System.Configuration;
using System.ServiceModel;
using JaldeMex.SutContracts;

namespace JaldeMex.SutBrick
{
    /// <summary>
    /// The connection of the brick to the usage-tracking service.
    /// </summary>
    public static class SutConnect
    {
        private static bool uploadAllowed;

        private static ISutService proxy;

        /// <summary>
        /// The service channel that queue items are sent through. Unless one was set, a named-pipe
        /// channel to the address of the setting SutServiceAddress is created, again once it faulted.
        /// </summary>
        public static ISutService Proxy
        {
            get
            {
                ICommunicationObject channel = proxy as ICommunicationObject;
                if (proxy == null || (channel != null && channel.State == CommunicationState.Faulted))
                {
                    proxy = CreateChannel();
                }

                return proxy;
            }

            set
            {
                proxy = value;
            }
        }

        /// <summary>
        /// Raised when UploadAllowed changes.
        /// </summary>
        public static event EventHandler<SutUploadAllowedChangedEventArgs> UploadAllowedChanged;

        /// <summary>
        /// Whether usage data may be uploaded.
        /// </summary>
        public static bool UploadAllowed
        {
            get
            {
                return uploadAllowed;
            }

            set
            {
                if (uploadAllowed != value)
                {
                    uploadAllowed = value;
                    EventHandler<SutUploadAllowedChangedEventArgs> handler = UploadAllowedChanged;
                    if (handler != null)
                    {
                        handler(null, new SutUploadAllowedChangedEventArgs(value));
                    }
                }
            }
        }

        /// <summary>
        /// A channel bound as the service hosts its endpoint (ISutService over a named pipe).
        /// </summary>
        private static ISutService CreateChannel()
        {
            string address = ConfigurationManager.AppSettings["SutServiceAddress"] ?? "net.pipe://localhost/SutService";
            return new ChannelFactory<ISutService>(new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport), new EndpointAddress(address)).CreateChannel();
        }
    }
}
