namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral
{
    /// <summary />
    public abstract class VoltageDropReader : NormativeElementReader
    {
        /// <summary>Protected constructor </summary>
        protected VoltageDropReader()
            : base()
        {
            // The subclass supplies the limits; this base only fixes the table folder.
            Folder = "VoltageDrop\\";
        }

        /// <summary>
        /// Gets the maximum voltage drop.
        /// </summary>
        /// <param name="isSteadyState">if set to <c>true</c> [is steady state].</param>
        /// <param name="loadType">Type of the load.</param>
        /// <param name="isTypeA">if set to <c>true</c> [is type A].</param>
        /// <returns>The maximum voltage drop.</returns>
        public abstract double GetMaximumVoltageDrop(bool isSteadyState, LoadChoice loadType, bool isTypeA);

        /// <summary>
        /// Returns if maximum voltage drop on the load can be modified by the user
        /// </summary>
        /// <returns>True if maximum voltage drop can be modified by the user</returns>
        public abstract bool CanMaximumVoltageDropOnTheLoadBeModifiedByTheUser();
    }
}
