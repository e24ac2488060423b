/*
 * Queue item that asks the service proxy to raise a named product counter for its group selector
 * by Increment, and reports the outcome as a boolean.
 */
using System;

namespace JaldeMex.SutBrick
{
    public class productCounterQueueItem : QueueItems
    {
        public string ValueName;
        public double Increment;

        public productCounterQueueItem()
            : base()
        {

        }

        public override bool SetQueueItemOnService()
        {
            bool sendedMessage = false;

            try
            {
                SutConnect.Proxy.IncreaseProductCounter(this.GroupSelector, this.ValueName, this.Increment);
                // Reached only if the proxy call returns normally; any exception leaves false, is
                // logged and is not rethrown.
                sendedMessage = true;
            }
            catch (Exception ex)
            {
                Logger.LogError(TextResources.SpareMessageOne() + ex.Message);
            }

            return sendedMessage;
        }
    }
}
