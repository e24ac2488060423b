using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing
{
    /// <summary>
    /// The soft starter cleo
    /// </summary>
    public abstract class SoftStarterSizingController : SizingController
    {
        /// <summary>
        /// To get or set sizingResult.
        /// </summary>
        public new SoftStarterSizingResult ComponentSizingResult
        {
            get
            {
                // The 'as' cast returns null when the stored result is not a
                // SoftStarterSizingResult.
                return base.ComponentSizingResult as SoftStarterSizingResult;
            }
            set
            {
                base.ComponentSizingResult = value;
            }
        }

        /// <summary>
        /// Creates the sizingResult
        /// </summary>
        /// <param name="solution">The solution to set.</param>
        /// <returns>SoftStarterSizingResult</returns>
        public static SoftStarterSizingResult CreateSizingResult(SoftStarterSolution solution)
        {
            // Stays null when no solution is given.
            SoftStarterSizingResult theSizingResult = null;
            if (solution != null)
            {
                theSizingResult = new SoftStarterSizingResult();

                theSizingResult.CurrentSolution = solution;
            }

            return theSizingResult;
        }

        /// <summary>
        /// Creates the solution
        /// </summary>
        /// <param name="softStarterId">The id of entity of concern.</param>
        /// <returns>SoftStarterSolution</returns>
        public static SoftStarterSolution CreateSolution(int softStarterId)
        {
            // An id of zero or less means no soft starter, so the database is not read and null is
            // returned.
            if (softStarterId > 0)
            {
                return SoftStarterRuntimeDatabase.ReadSoftStarterSolution(softStarterId);
            }
            return null;
        }
    }
}
