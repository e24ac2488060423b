using JaldeMex.SutContracts;

namespace JaldeMex.SutBrick
{
    /// <summary>
    /// A usage value waiting to be sent to the usage-tracking service for one group.
    /// </summary>
    public abstract class QueueItems
    {
        public GroupSelector GroupSelector;

        protected QueueItems()
        {
        }

        /// <summary>
        /// Sends the item through SutConnect.Proxy; true once the service took it.
        /// </summary>
        public abstract bool SetQueueItemOnService();
    }
}
