using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Interface which must be implemented by BusbarSolution generic factory.
    /// </summary>
    public abstract class BusbarSolutionFactory
    {
        /// <summary>
        /// Creates a solution.
        /// </summary>
        public abstract BusbarSolution CreateSolution();

        /// <summary>
        /// Gets the current busbar solution factory.
        /// </summary>
        public static BusbarSolutionFactory Instance
        {
            get
            {
                // The busbar factory is chosen once when the resources singleton is built and is
                // not refreshed on a regulation area change.
                return ElectricalSolutionRessources.Instance.BusbarSolutionFactory;
            }
        }
    }
}
