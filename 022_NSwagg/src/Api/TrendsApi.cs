/*
 * Wraps the generated Client's trend listing and writes an Info entry before returning the
 * client's task unchanged.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around Trend commands
    /// </summary>
    public class TrendsApi
    {
        private readonly Client _client;

        public TrendsApi(Client client)
        {
            _client = client;
        }


        public Task<ICollection<Trend>> TrendListAsync()
        {
            logger.Info($"TrendsApi.TrendListAsync()");

            // The collection comes straight from the client with no filtering or sorting here.
            return _client.Trend_listAsync();
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
