using System.Collections.Generic;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// Represents the cable details interface.
    /// </summary>
    public interface ICableDetails
    {
        /// <summary>
        /// Gets the cable details properties.
        /// </summary>
        Dictionary<string, IModuleElectricalProperty> CableDetailsProperties { get; }
    }

}
