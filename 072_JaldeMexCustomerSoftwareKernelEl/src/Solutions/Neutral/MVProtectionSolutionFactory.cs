namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract factory for medium-voltage protection solutions; the concrete instance is held by
    /// the shared resources object.
    /// </summary>
    public abstract class MVProtectionSolutionFactory
    {
        protected MVProtectionSolutionFactory()
        {
        }

        public static MVProtectionSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.MVProtectionSolutionFactory;
            }
        }

        public abstract MVProtectionSolution CreateSolution();
    }
}
