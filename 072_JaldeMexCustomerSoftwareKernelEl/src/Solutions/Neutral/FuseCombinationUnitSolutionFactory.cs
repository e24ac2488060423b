namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract creator for fuse combination unit solutions. Instance returns the factory
    /// registered in ElectricalSolutionRessources.
    /// </summary>
    public abstract class FuseCombinationUnitSolutionFactory
    {
        public abstract FuseCombinationUnitSolution CreateFuseCombinationUnitSolution();

        public static FuseCombinationUnitSolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.FuseCombinationUnitSolutionFactory;
            }
        }
    }
}
