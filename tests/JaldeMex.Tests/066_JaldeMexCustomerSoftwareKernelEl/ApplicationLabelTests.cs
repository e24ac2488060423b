namespace JaldeMex.Tests.ElectricalEquipment
{
    using System;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The application that 069 wishes each palette block's breaker or fuse for, as 067's sizing messages
    /// show it ("No breaker range for the application {0} …"): 066's ElectricalPropertyBuilder looks its text up in
    /// the neutral dictionary under EC.SWG.ATT.ApplicationTypeOf.Switchgear.&lt;application&gt;, else shows that key.</summary>
    [Collection("RegulationArea")]
    public class ApplicationLabelTests
    {
        [Fact]
        public void EachApplicationASizingMessageNamesShowsItsText()
        {
            using (var project = new KernelNetworkScope())
            {
                project.AddEveryBlockTheKernelBuilds();
                var shown = project.Network.FunctionalBlocks.Values.SelectMany(block => block.ElectricalComponents.Values
                        .Where(c => c.ElectricalComponent is CircuitBreaker || c.ElectricalComponent is FuseCombinationUnit)
                        .Select(c => c.ElectricalComponent is CircuitBreaker
                            ? CalculationCircuitBreaker.GetIProtectApplicationBasedOnTopology(block, c.ElectricalComponent)
                            : CalculationFuseCombinationUnit.GetIProtectApplicationBasedOnTopology(block, c.ElectricalComponent)))
                    // and a breaker whose overload protection the user turned off (069's CalculationCircuitBreaker)
                    .Append(IProtectApplication.LimiteDisjoncteurSansProtectionThermique100pct)
                    .Distinct().Select(application => ((ElectricalProperty)ElectricalPropertyBuilder.Build(application)).ToString()).ToList();

                Assert.Contains("Motor", shown);
                Assert.All(shown, text => Assert.DoesNotContain("EC.SWG.ATT.ApplicationTypeOf", text));
            }
        }

        [Fact]
        public void TheNeutralAndTheRcdThatASizingMessageNamesShowTheirText()
        {
            // The neutral ratios 069 wishes a breaker for (its wiring system's, or none: "…Error.PoleNumbers"), and the RCD
            // classes and implementations 067 asks for ("Sizing.RCD.Error.NoRcdForClass" …): 071's lists, Any as A2.
            var values = new object[]
            {
                NeutralPhaseRatioEnum.Full, NeutralPhaseRatioEnum.Half, NeutralPhaseRatioEnum.Reduced, NeutralPhaseRatioEnum.System3P3Wire,
                RcdClass.A2, RcdClass.AC, RcdClass.A, RcdImplementation.Any, RcdImplementation.MultiFunctionsTesysU, RcdImplementation.Separated,
            };

            Assert.All(values, value => Assert.DoesNotContain("EC.", ((ElectricalProperty)ElectricalPropertyBuilder.Build(value)).ToString()));
        }
    }
}
