namespace JaldeMex.Tests.ElectricalNetworkCalculation
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using Xunit;

    /// <summary>The short circuit a protection's magnetic setting must stay under, by its polarity.</summary>
    public class ImSettingLimitTests
    {
        [Fact]
        public void AOnePhaseAndNeutralProtectionIsLimitedByItsPhaseNeutralFault()
        {
            // A 1P+N circuit has no phase-phase fault (Ik2min 0): its breaker's and its fuse's limit is Ik1min, as another
            // version's NP and PhaseNeutral were read (069 read 071's OnePhaseNeutral as any other polarity: 0 A).
            Assert.Equal(800, CalculationCircuitBreaker.GetScImSettingLimit("TNS", PolarityEnumeration.OnePhaseNeutral, 0, 5000, 800, 0).ShortCircuitImSettingLimit);
            Assert.Equal(800, CalculationFuseCombinationUnit.GetScImSettingLimit("TNS", PolarityEnumeration.OnePhaseNeutral, 0, 5000, 800, 0, true).ShortCircuitImSettingLimit);
            Assert.Equal(1200, CalculationCircuitBreaker.GetScImSettingLimit("TNS", PolarityEnumeration.ThreePhasesNeutral, 0, 5000, 800, 1200).ShortCircuitImSettingLimit);
        }
    }
}
