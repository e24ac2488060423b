/*
 * Forwards KNX calls to the generated Client, logging each at Info level first. The calls read and
 * write the connection settings, create, replace and delete group objects, list them and save a
 * batch. Every method returns the client's task without awaiting it, so the log entry marks when
 * the request starts.
 */
using NSwagg;
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around KNX commands
    /// </summary>
    public class KnxApi
    {
        private readonly Client _client;

        public KnxApi(Client client)
        {
            _client = client;
        }


        public Task<KnxConnectionSettings> KnxConnectionGetAsync()
        {
            logger.Info($"KnxApi.KnxConnectionGetAsync()");

            return _client.Knx_connection_getAsync();
        }


        public Task KnxConnectionSetAsync(KnxConnectionSettings settings)
        {
            logger.Info($"KnxApi.KnxConnectionSetAsync(settings)");

            return _client.Knx_connection_setAsync(settings);
        }


        /// <summary>
        /// Unlike the post below, this call also passes an alias. The alias is logged verbatim.
        /// </summary>
        public Task KnxGrpPutAsync(KnxGrpObjCreate data, string alias)
        {
            logger.Info($"KnxApi.KnxGrpPutAsync(data, alias = \"{alias}\")");

            return _client.Knx_grp_putAsync(data, alias);
        }


        public Task KnxGrpPostAsync(KnxGrpObjCreate data)
        {
            logger.Info($"KnxApi.KnxGrpPostAsync(data)");

            return _client.Knx_grp_postAsync(data);
        }


        public Task KnxGrpDelAsync(string alias)
        {
            logger.Info($"KnxApi.KnxGrpDelAsync(alias = \"{alias}\")");

            return _client.Knx_grp_delAsync(alias);
        }


        public Task<ICollection<KnxGrpObjCreate>> KnxGrpsListAsync()
        {
            logger.Info($"KnxApi.KnxGrpsListAsync()");
            // Only the single tag "managed_by_econfigure" is sent as the tags filter. A new list
            // is built on each call.
            List<string> managedByEConfigure = new List<string>() { "managed_by_econfigure" };
            return _client.Knx_grps_listAsync(tags: managedByEConfigure);
        }


        /// <summary>
        /// Sends the whole sequence in one call and returns the client's collection of results. The
        /// objects themselves are not logged.
        /// </summary>
        public Task<ICollection<KnxGrpSimpleResult>> KnxGrpsSaveAsync(IEnumerable<KnxGrpObjCreate> objects)
        {
            logger.Info($"KnxApi.KnxGrpsSaveAsync(objects)");

            return _client.Knx_grps_saveAsync(objects);
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
