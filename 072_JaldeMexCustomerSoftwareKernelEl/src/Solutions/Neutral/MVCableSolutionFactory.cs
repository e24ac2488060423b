namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract factory for medium-voltage cable solutions; the shared resources object supplies
    /// the concrete instance.
    /// </summary>
    public abstract class MVCableSolutionFactory
    {
        protected MVCableSolutionFactory()
        {
        }

        public static MVCableSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.MVCableSolutionFactory;
            }
        }

        public abstract MVCableSolution CreateSolution();
    }
}
