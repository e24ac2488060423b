using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Flags per block type whether no-protection applies.
    /// </summary>
    public class NoProtecticonObject
    {
        #region Properties

        public FunctionalBlockTypeEnumeration FbType { get; set; }

        /// <summary>
        /// Defaults to false until set.
        /// </summary>
        public bool IsNoProtectionApplicable { get; set; }

        #endregion
    }
}
