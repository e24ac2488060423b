using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral
{
    /// <summary>
    /// Interface that represents a wiring system
    /// </summary>
    public interface IWiringSystem
    {
        /// <summary>
        /// Get the neutral/phase ratio for the given conductor and sizes
        /// </summary>
        /// <param name="sizingConductor">Sizing conductor</param>
        /// <param name="sizePhase">Size for the phase</param>
        /// <param name="sizeNeutral">Size for the neutral</param>
        /// <returns>Neutral to phase ratio</returns>
        NeutralPhaseRatioEnum GetNeutralPhaseRatio(CableActiveConductor sizingConductor, double sizePhase, double sizeNeutral);
    }
}
