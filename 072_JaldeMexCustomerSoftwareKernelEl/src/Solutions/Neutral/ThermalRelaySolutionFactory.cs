namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
    /// <summary>
    /// Abstract creator for thermal relay solutions. Instance is looked up on every access.
    /// </summary>
    public abstract class ThermalRelaySolutionFactory
    {
        public abstract ThermalRelaySolution CreateThermalRelaySolution();

        public static ThermalRelaySolutionFactory Instance
        {
            get
            {
                return ElectricalSolutionRessources.Instance.ThermalRelaySolutionFactory;
            }
        }
    }
}
