/*
 * Forwards app calls to the generated Client, logging each at Info level: listing apps, and
 * reading or putting the touch app configuration. The get and put calls use the same
 * TouchAppConfig type, so a value that was read can be changed and sent back.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around touch commands
    /// </summary>
    public class TouchApi
    {
        private readonly Client _client;

        public TouchApi(Client client)
        {
            _client = client;
        }


        public Task<ICollection<App>> AppsGetAsync()
        {
            logger.Info($"TouchApi.AppsGetAsync()");

            return _client.Apps_getAsync();
        }


        public Task<TouchAppConfig> AppsTouchConfigGetAsync()
        {
            logger.Info($"TouchApi.AppsTouchConfigGetAsync()");

            return _client.Apps_touch_config_getAsync();
        }


        /// <summary>
        /// Only the call is logged, not the configuration contents.
        /// </summary>
        public Task AppsTouchConfigPutAsync(TouchAppConfig config)
        {
            logger.Info($"TouchApi.AppsTouchConfigPutAsync(config)");

            return _client.Apps_touch_config_putAsync(config);
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
