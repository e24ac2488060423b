using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Devices
{
    [Serializable]
    public class TripUnitDevice : ProtectionDevice
    {
		#region Ctor

        /// <summary>
        /// A trip unit device uses its own DVC.TU designation key in place of the generic one set
        /// by Device.
        /// </summary>
        public TripUnitDevice 
			()
        {
            AbstractAssemblyResources resources = ElectricalSolutionResources.Instance;
			Designation = new StringElectricalProperty(resources, "DVC.TU.ATT.Designation", GetType(), this, "Designation");
        }
		#endregion
	}
}
