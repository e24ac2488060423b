using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    /// <summary>
    /// Represents a SolutionWishes.
    /// </summary>
    [Serializable]
    public class SolutionWishes
    {
        /// <summary>
        /// Initializes a new instance of the SolutionWishes class.
        /// </summary>
        public SolutionWishes()
        {
        }
    }
}
