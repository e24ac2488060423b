namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.Logging;

    /// <summary>
    /// Provides functionalities common to phase and neutral conductor sizing.
    /// </summary>
    public abstract class ActiveConductorSizingController : ConductorSizingController
    {
        /// <summary>
        /// Return the CSA reference from the database with the find in the dictionary.
        /// </summary>
        /// <returns>CSA reference</returns>
        public abstract string ReadCSAReference();
    }
}
