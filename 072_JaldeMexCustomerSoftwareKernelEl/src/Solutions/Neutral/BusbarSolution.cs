using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Solution computed for a busbar.
    /// </summary>
    [Serializable]
    public class BusbarSolution : Solution
    {
        /// <summary>
        /// to avoid cost.
        /// </summary>
        protected internal BusbarSolution() {}

        /// <summary>
        /// Updates the destination component with solution computed.
        /// </summary>
        /// <param name="electricalComponent">The electrical component.</param>
        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
    }
}
