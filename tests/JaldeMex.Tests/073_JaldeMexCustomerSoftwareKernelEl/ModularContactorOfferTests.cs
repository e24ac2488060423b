namespace JaldeMex.Tests.ElectricalSolutionRuntimeData
{
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>
    /// The modular contactors that a lighting circuit's breaker sizing (067 <c>CheckLightingModularContactor</c>) and its
    /// manual choice check (069) pick from, read from the shipped catalogue.
    /// </summary>
    [Collection("RegulationArea")]
    public class ModularContactorOfferTests
    {
        [Fact]
        public void EveryLinkOfTheCatalogueOffersItsContactor()
        {
            using (new KernelNetworkScope())
            {
                // The catalogue links ModCon25 (58 W LED modules) to the 16 A breaker, ModCon40 to the 32 A one and ModCon63 to the
                // 63 A one: the reads began at the second row, so the 16 A breaker's lighting circuit found no contactor.
                Assert.Equal(new[] { "ModCon25", "ModCon40" }, ModularContactorRuntimeDatabase.ReadModularContactorForLEDSolutionDictionary().Values
                    .Cast<ModularContactorSolution>().Select(s => s.ModularContactorDesignation).OrderBy(n => n));
                Assert.Equal(new[] { "ModCon25", "ModCon40", "ModCon63" }, ModularContactorRuntimeDatabase.ReadModularContactorForNonLEDSolutionDictionary().Values
                    .Cast<ModularContactorSolution>().Select(s => s.ModularContactorDesignation).OrderBy(n => n));
            }
        }
    }
}
