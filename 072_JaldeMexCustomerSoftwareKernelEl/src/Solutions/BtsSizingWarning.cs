namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
    using System;

    /// <summary>
    /// Represents a BTS sizing warning.
    /// </summary>
    [Serializable]
    public class BtsSizingWarning
    {
        /// <summary>
        /// The requested Ip is lowered.
        /// </summary>
        public const string RequestedIpLowered = "Bts.Warning.RequestedIpLowered";

        /// <summary>
        /// The requested Ik is lowered.
        /// </summary>
        public const string RequestedIkLowered = "Bts.Warning.RequestedIkLowered";

        /// <summary>
        /// The central power supply is not supported in ETS / ITM BTS sizing.
        /// </summary>
        public const string CentralPowerNotSupported = "Bts.Warning.CentralPowerNotSupported";

        #region Properties

        /// <summary>
        /// Set only in the constructor, so the message ID never changes after creation. It is
        /// expected to be one of the keys declared above, but any string is accepted.
        /// </summary>
        private string _messageId;
        /// <summary>
        /// Gets the ID of the message.
        /// </summary>
        public string MessageId { get { return _messageId; } }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="BtsSizingWarning"/> class.
        /// </summary>
        /// <param name="messageId">The message identifier.</param>
        public BtsSizingWarning(string messageId)
        {
            // No check is made here, so null or an unknown key is stored as given.
            _messageId = messageId;
        }
    }
}
