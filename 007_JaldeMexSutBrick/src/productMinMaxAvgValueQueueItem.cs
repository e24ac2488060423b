/*
 * Queue item that sends one named value with its group selector to the proxy's min/max/avg update,
 * and reports the outcome as a boolean.
 */
using System;

namespace JaldeMex.SutBrick
{
    public class productMinMaxAvgValueQueueItem : QueueItems
    {
        public double Value;
        public string ValueName;

        public productMinMaxAvgValueQueueItem()
            : base()
        {

        }

        public override bool SetQueueItemOnService()
        {
            bool sendedMessage = false;

            try
            {
                SutConnect.Proxy.UpdateProductMinMaxAvgValue(this.GroupSelector, this.ValueName, this.Value);
                // Reached only if the proxy call returns normally; any exception leaves false, is
                // logged and is not rethrown.
                sendedMessage = true;
            }
            catch (Exception ex)
            {
                Logger.LogError(TextResources.SpareMessageTwo() + ex.Message);
            }

            return sendedMessage;
        }
    }
}
