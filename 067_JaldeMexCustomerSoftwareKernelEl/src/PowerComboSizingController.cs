using System;
using System.Collections.Generic;

using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Cleo for power combo.
    /// </summary>
    public abstract class PowerComboSizingController
    {
        /// <summary>
        /// Sizes the specified CB.
        /// </summary>
        /// <param name="wishes">The sizingWishes to set.</param>
        /// <param name="theSizingComponentId">The sizingComponentId to set.</param>
        /// <param name="solutions">The solutions to size.</param>
        public abstract List<CircuitBreakerSolution> Size(SizingWishes wishes, Guid theSizingComponentId, List<CircuitBreakerSolution> solutions);

        /// <summary>
        /// Sizes the specified rcd.
        /// </summary>
        /// <param name="wishes">The sizingWishes to set.</param>
        /// <param name="theSizingComponentId">The sizingComponentId to set.</param>
        /// <param name="solutions">The solutions to size.</param>
        public abstract List<RcdSolution> Size(RcdSizingWishes wishes, Guid theSizingComponentId, List<RcdSolution> solutions);

        /// <summary>
        /// Updates the LV switch board gate way.
        /// </summary>
        /// <param name="theSizingComponentId">The sizingComponentId to set.</param>
        /// <param name="lvSwitchBoardDisplayResult">The lvSwitchBoardDisplayResult to update.</param>
        public abstract void UpdateLVSwitchBoardGateWay(Guid theSizingComponentId, ref LVSwitchBoardDisplayResult lvSwitchBoardDisplayResult);
    }
}
