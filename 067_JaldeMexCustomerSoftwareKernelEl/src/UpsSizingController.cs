using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// Cleo for UPS.
    /// </summary>
    public abstract class UpsSizingController : SizingController
    {
        /// <summary>
        /// The solutions of type UpsSolution.
        /// </summary>
        public SolutionCollection UpsSolutions { get; set; }

        /// <summary>
        /// The solution of type UpsSolution.
        /// </summary>
        public UpsSolution UpsSolution { get; set; }

        /// <summary>
        /// Performs the sizing for UPS.
        /// </summary>
        /// <param name="wishes">The sizingWishes to set.</param>
        /// <returns>UpsSizingResult</returns>
        public abstract UpsSizingResult Sizing(SizingWishes wishes);

        /// <summary>
        /// Sizes the component through <see cref="Sizing"/>; true when it gives Ok.
        /// </summary>
        public override bool Size(SizingWishes wishes, System.Guid theSizedComponentId, string theSizedFunctionalBlockName, string theSizedComponentName, bool isFixedSizing)
        {
            return Sizing(wishes) == UpsSizingResult.Ok;
        }
    }
}
