

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Concrete factory comes from ElectricalSolutionRessources, so Instance reflects whatever
    /// factory is registered there at call time.
    /// </summary>
    public abstract class SwitchSolutionFactory
    {
        public static SwitchSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.SwitchSolutionFactory;
            }
        }

        public abstract SwitchSolution CreateSwitchSolution();
    }
}
