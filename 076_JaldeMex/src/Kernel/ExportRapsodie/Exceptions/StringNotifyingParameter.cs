namespace JaldeMex.Kernel.ExportRapsodie.Exceptions
{
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// class for Notifying parameter with a given message
    /// </summary>
    public class StringNotifyingParameter : INotifyingParameter
    {
        /// <summary>
        /// Wraps a ready-made message so that it can be passed wherever a notifying parameter is
        /// expected.
        /// </summary>
        public StringNotifyingParameter(string message)
        {
            this.DisplayedValue = message;
        }

        #region INotifyingParameter Members

        /// <summary>
        /// gets the displayed value
        /// </summary>
        public string DisplayedValue { get; private set; }

        /// <summary>
        /// gets the unit label
        /// </summary>
        public string UnitLabel
        {
            // The unit label is always a single space, never empty, because a plain message has no
            // unit.
            get { return " "; }
        }
        #endregion
    }
}
