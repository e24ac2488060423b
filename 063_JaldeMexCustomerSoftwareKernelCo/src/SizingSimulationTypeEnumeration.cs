namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// An enumeration of sizing simulation types.
    /// </summary>
    public enum SizingSimulationTypeEnumeration
    {
        /// <summary>
        /// Undefined simulation type.
        /// </summary>
        Unknown,

        /// <summary>
        /// Simulation on all components.
        /// </summary>
        AllComponentSimulation,
    }
}
