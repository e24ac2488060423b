using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec
{
    /// <summary>
    /// Inherits all IEC impedance handling, including the cast to the IEC Cable type.
    /// </summary>
    [Serializable]
    public class ConductorResult : Solutions.InternationalIec.ConductorResult
    {
	    /// <summary>
        /// Initializes a new instance of the <see cref="Solutions.Neutral.ConductorResult"/> class.
        /// </summary>
        protected internal ConductorResult()
        {
        }
    }	
}
