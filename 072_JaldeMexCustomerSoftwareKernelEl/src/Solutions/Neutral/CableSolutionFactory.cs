using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Interface which must be implemented by Cable Solution generic factory.
    /// </summary>
    public abstract class CableSolutionFactory
    {
        /// <summary>
        /// Creates the conductor result.
        /// </summary>
        public abstract ConductorResult CreateConductorResult();

        /// <summary>
        /// Creates a solution.
        /// </summary>
        public abstract CableSolution CreateSolution();

        /// <summary>
        /// Gets the current cable solution factory.
        /// </summary>
        public static CableSolutionFactory Instance
        {
            get
            {
                // Returns the factory picked for the regulation area; it is replaced when the area
                // changes, so callers should not cache it.
                return ElectricalSolutionRessources.Instance.CableSolutionFactory;
            }
        }
    }
}
