/*
 * Wraps two listing calls of the generated Client, buildings and floors. Each call is logged at
 * Info level, and the client's task is returned unchanged.
 */
using System.Threading.Tasks;
using System.Collections.Generic;

namespace NSwagg.Api
{
    /// <summary>
    /// Implementation of a minimalistic API around visualization commands
    /// </summary>
    public class VisualizationApi
    {
        private readonly Client _client;

        public VisualizationApi(Client client)
        {
            _client = client;
        }


        public Task<ICollection<VisBuilding>> VisualizationBuildingListAsync()
        {
            logger.Info($"VisualizationApi.VisualizationBuildingListAsync()");

            return _client.Visualization_building_listAsync();
        }


        /// <summary>
        /// Floors come back as a separate collection, and nothing here relates them to the
        /// buildings returned above.
        /// </summary>
        public Task<ICollection<VisFloor>> VisualizationFloorListAsync()
        {
            logger.Info($"VisualizationApi.VisualizationFloorListAsync()");

            return _client.Visualization_floor_listAsync();
        }

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
    }
}
