using NSwagg;
using System.Threading.Tasks;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around network commands
    /// </summary>
    public class NetworkApi
    {
        /// <summary>
        /// Calls are forwarded unawaited, and this class adds no handling of its own.
        /// </summary>
        private readonly Client _client;

        public NetworkApi(Client client)
        {
            _client = client;
        }

        /// <summary>
        /// Get the network settings
        /// </summary>
        public Task<NetworkLanSettings> NetworkLanGetAsync()
        {
            logger.Info($"NetworkApi.NetworkLanGetAsync()");

            return _client.Network_lan_getAsync();
        }

        /// <summary>
        /// Set the network settings
        /// </summary>
        /// <param name="settings">Settings to be used</param>
        public Task NetworkLanSetAsync(NetworkLanSettings settings)
        {
            // Only the call name is logged; the settings object itself is not written.
            logger.Info($"NetworkApi.NetworkLanSetAsync(settings)");

            return _client.Network_lan_setAsync(settings);
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
