namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract creator for soft starter solutions. Instance is looked up on every access.
    /// </summary>
    public abstract class SoftStarterSolutionFactory
    {
        public abstract SoftStarterSolution CreateSoftStarterSolution();

        public static SoftStarterSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.SoftStarterSolutionFactory;
            }
        }
    }
}
