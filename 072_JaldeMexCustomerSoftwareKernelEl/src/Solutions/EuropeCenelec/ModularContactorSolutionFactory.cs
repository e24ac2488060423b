using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.EuropeCenelec
{
    /// <summary>
    /// The Cenelec factory has a public constructor, unlike the IEC one; both create the same
    /// Neutral type.
    /// </summary>
    public class ModularContactorSolutionFactory : Solutions.Neutral.ModularContactorSolutionFactory
    {
        public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ModularContactorSolution CreateModularContactorSolution()
        {
            return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral.ModularContactorSolution();
        }
    }
}
