namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract factory; the concrete type is whatever the shared resources object holds.
    /// </summary>
    public abstract class SurgeArresterSolutionFactory
    {
        protected SurgeArresterSolutionFactory()
        {
        }

        /// <summary>
        /// Each read goes through the shared resources instance, so replacing the factory there
        /// changes what this property returns.
        /// </summary>
        public static SurgeArresterSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.SurgeArresterSolutionFactory;
            }
        }

        public abstract SurgeArresterSolution CreateSurgeArresterSolution();
    }
}
