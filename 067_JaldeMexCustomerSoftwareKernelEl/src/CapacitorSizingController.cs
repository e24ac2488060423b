using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Cleo for Capacitor.
    /// </summary>
    public abstract class CapacitorSizingController : SizingController
    {
        /// <summary>
        /// The solutions of type CapacitorSolution.
        /// </summary>
        public SolutionCollection CapacitorSolutions { get; set; }

        /// <summary>
        /// The solution of type CapacitorSolution.
        /// </summary>
        public CapacitorSolution CapacitorSolution { get; set; }

        /// <summary>
        /// Performs the sizing for Capacitors.
        /// </summary>
        /// <param name="wishes">The sizingWishes to set.</param>
        /// <returns>CapacitorSizingResult</returns>
        public abstract CapacitorSizingResult Sizing(SizingWishes wishes);

        /// <summary>
        /// Sizes the component through <see cref="Sizing"/>; true when it gives Ok.
        /// </summary>
        public override bool Size(SizingWishes wishes, System.Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            return Sizing(wishes) == CapacitorSizingResult.Ok;
        }
    }
}
