using System.Collections.Generic;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the cable global inputs interface.
    /// </summary>
    public interface ICableGlobalInputs
    {
        /// <summary>
        /// Gets the cable global inputs properties.
        /// </summary>
        Dictionary<string, IModuleElectricalProperty> CableGlobalInputsProperties { get; }

        /// <summary>
        /// Gets the neutral phase ratio.
        /// </summary>
        IModuleElectricalProperty NeutralPhaseRatio { get; }
    }
}
