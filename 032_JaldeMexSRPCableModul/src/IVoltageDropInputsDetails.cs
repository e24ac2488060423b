using System.Collections.Generic;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the voltage drop inputs details.
    /// </summary>
    public interface IVoltageDropInputsDetails
    {
        /// <summary>
        /// Gets the voltage drop inputs details properties.
        /// </summary>
        Dictionary<string, IModuleElectricalProperty> VoltageDropInputsDetailProperties { get; }
    }
}
