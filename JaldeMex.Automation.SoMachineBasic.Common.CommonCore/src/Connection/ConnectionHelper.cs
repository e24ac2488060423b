namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Connection
{
    /// <summary>
    /// The protocol timeouts of the controller link, in milliseconds.
    /// </summary>
    public static class ConnectionHelper
    {
        /// <summary>The longest time the controller takes to answer a request.</summary>
        public const int UmasMaxTimeout = 5000;

        /// <summary>What the link itself may add to it.</summary>
        public const int UmasTimeoutOffset = 1000;

        public static int GetUmasMaxTimeoutWithOffset()
        {
            return UmasMaxTimeout + UmasTimeoutOffset;
        }
    }
}
