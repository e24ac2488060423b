using System.Collections.Generic;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the cable load details interface.
    /// </summary>
    public interface ICableLoadDetails
    {
        /// <summary>
        /// Gets the cable load details properties.
        /// </summary>
        Dictionary<string, IModuleElectricalProperty> CableLoadDetailsProperties { get; }
    }

}
