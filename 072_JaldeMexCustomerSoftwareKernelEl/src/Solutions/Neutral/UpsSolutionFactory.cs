namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract factory for UPS solutions; the shared resources object supplies the concrete
    /// instance.
    /// </summary>
    public abstract class UpsSolutionFactory
    {
        protected UpsSolutionFactory()
        {
        }

        public static UpsSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.UpsSolutionFactory;
            }
        }

        public abstract UpsSolution CreateUpsSolution();
    }
}
