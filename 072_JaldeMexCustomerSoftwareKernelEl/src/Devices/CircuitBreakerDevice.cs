using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices
{
    /// <summary>
    /// A circuit breaker device replaces the base designation with its own resource key, so its
    /// label comes from the DVC.CB entry.
    /// </summary>
    [Serializable]
    public class CircuitBreakerDevice : ProtectionDevice
    {
        public CircuitBreakerDevice()
        {
            AbstractAssemblyResources resources = ElectricalSolutionResources.Instance;

			// This runs after the Device constructor has already created the generic designation,
			// so the generic one is discarded.
			Designation = new StringElectricalProperty(resources, "DVC.CB.ATT.Designation", GetType(), this, "Designation");
        }
   }
}
