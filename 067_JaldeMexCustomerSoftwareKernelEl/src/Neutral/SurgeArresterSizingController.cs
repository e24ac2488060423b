using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;

    /// <summary>
    /// Base for surge-arrester sizing; it holds the candidate collection and the selected solution.
    /// </summary>
    public abstract class SurgeArresterSizingController : SizingController
    {
        public SolutionCollection SurgeArresterSolutions { get; set; }
        public SurgeArresterSolution SurgeArresterSolution { get; set; }
    }
}
