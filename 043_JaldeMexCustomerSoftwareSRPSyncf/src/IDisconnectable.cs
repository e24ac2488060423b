namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Disconnectable interface
    /// </summary>
    internal interface IDisconnectable
    {
        /// <summary>
        /// Gets or sets a value indicating whether this instance is disconnectable.
        /// </summary>
        /// <value>A value indicating whether this instance is disconnectable.</value>
        bool IsDisconnectable
        {
            // This setting can be changed at run time through the setter.
            get;
            set;
        }
    }
}
