namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    using System;
    using System.Collections.Generic;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

    /// <summary>
    /// Provides methods for accessing the table "Priority".
    /// </summary>
    /// <remarks>
    /// This abstract class must be overridden by any regulation area class
    /// that defines a "Priority" table with other values than those of the current table
    /// </remarks>
    public abstract class CanalisPriorityReader : NormativeElementReader
    {
        /// <summary>
        /// Fill a matching table between distribution name and his associated priority in undec.
        /// </summary>
        /// <returns>Dictionary of distribution name associated to his priority</returns>
        public abstract Dictionary<String, Int32> ReadPriorityValue();
    }
}
