namespace JaldeMex.Tests.ElectricalDataApi
{
    using System;
    using System.Data;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Curve;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Enumerations;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using Xunit;

    /// <summary>The device families of the shipped catalogue beside the breakers and cables, each read
    /// through 073's (or 065's) own query of its family.</summary>
    [Collection("RegulationArea")]
    public class ElectricalDataApiDeviceFamilyTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void FuseOffersJoinTheirSizeRatingSpanAndBreakingCapacity()
        {
            // The query binds its second voltage through "[?]".
            var fuse = Assert.Single(FuseCombinationUnitRuntimeDatabase.ReadFuseOfferData(400, 3));
            Assert.Equal(FuseTypeOf.gG, fuse.FuseType);
            Assert.Equal(63.0, fuse.Rating);
            Assert.Equal(100.0, fuse.RatingMax);
            Assert.Equal(120000.0, fuse.BreakingCapacity);
            Assert.Empty(FuseCombinationUnitRuntimeDatabase.ReadFuseOfferData(690, -1));

            // A fuse carrier takes the fuses of its technology, type and size within its rating span (3 and 4 poles).
            Assert.Equal(new[] { "FSA250", "FSA250-4P3F", "FSA250-4P4F" }, FuseCombinationUnitRuntimeDatabase.ReadFuseCarrierOfferData(6, true).Select(c => c.FuseCarrierDesignation).OrderBy(d => d));
        }

        [Fact]
        public void SwitchOffersAndTheirCoordinationWithTheBreakerAbove()
        {
            // Each switch in 3 and 4 poles, coordinated with the breaker of its own poles.
            Assert.Equal(new[] { "SwCase250", "SwCase630", "SwMod125", "SwMod40", "SwMod63" }, SwitchRuntimeDatabase.ReadSwitchOfferData(false).GroupBy(s => s.Designation).Where(g => g.Select(s => s.InterruptedPoles).OrderBy(p => p).SequenceEqual(new[] { 3, 4 })).Select(g => g.Key).OrderBy(d => d).ToArray());
            Assert.Equal(4, Assert.Single(SwitchRuntimeDatabase.ReadSwitchCoordinationOfferData(400, "CaseB250", 250, 3)).SwitchId);
            Assert.Equal(104, Assert.Single(SwitchRuntimeDatabase.ReadSwitchCoordinationOfferData(400, "CaseB250", 250, 4)).SwitchId);
            Assert.Equal(1.7f, SwitchRuntimeDatabase.ReadSwitch_MCBC_Ratio(10000));
        }

        [Fact]
        public void UpsOffersCarryTheirOutputVoltageAndBreakers()
        {
            var ups = UpsRuntimeDatabase.GetAllUps.Single(u => u.Designation == "UpsA60");
            Assert.Equal(400.0, ups.VoltageMin);
            Assert.Equal("*50*60", ups.UpsFrequency);
            Assert.True(CircuitBreakerRuntimeDatabase.IsBreakerAllowedUpstreamUps(5, 2, 5, 250));
            Assert.False(CircuitBreakerRuntimeDatabase.IsBreakerAllowedUpstreamUps(1, 2, 1, 16));
        }

        [Fact]
        public void SurgeArrestersAreOfferedWithTheirDisconnectingFuse()
        {
            var wishes = new SurgeArresterSizingWishes { Voltage = 400, Imax = 40, Polarity = PolarityEnumeration.ThreePhasesPlusNeutral, IsFuseCombinationUnit = true, RiskCategory = RiskCategoryEnumeration.None };
            var arrester = Assert.Single(SurgeArresterRuntimeDatabase.GetAllSurgeArresters(wishes));
            Assert.Equal("SurgeA40 3P+N", arrester.Designation);
            Assert.Equal(4, arrester.CBLinkId);
            Assert.Equal(new[] { 6.0, 10.0 }, SurgeArresterRuntimeDatabase.GetMaxIscList(20, PolarityEnumeration.ThreePhasesPlusNeutral, 400, false).Select(r => Convert.ToDouble(r["maxIsc"])).ToArray());
        }

        [Fact]
        public void CapacitorBanksAreOfferedWhereTheirRangeIs()
        {
            var bank = CapacitorRuntimeDatabase.GetAllCapacitors.Single(c => c.ReactivePowerInstalled == 100000);
            Assert.Equal(CapacitorInstallationType.NotIntegrated, bank.InstallationType);
            Assert.Equal("CapA100ACB", bank.CapacitorDesignation);
            Assert.Equal(3, bank.Gradins);
        }

        [Fact]
        public void MotorStartersAreLinkedToTheirBreakerContactorAndRelay()
        {
            var offer = MotorStarterRuntimeDatabase.ReadMotorStarterOffer().Single(o => o.MotorStarterId == 2);
            Assert.Equal(11000, offer.Pmr);
            Assert.Equal(7.2, Assert.Single(MotorStarterRuntimeDatabase.ReadMotorPower(11000)).ILRByIrDol);
            Assert.Equal("Ctr25", ContactorRuntimeDatabase.ReadContactorSolution(2).Designation);
            Assert.Equal(25.0, ThermalRelayRuntimeDatabase.ReadThermalRelaySolution(3).RatedCurrent);
        }

        [Fact]
        public void MvProtectionsAndCablesAreReadWhole()
        {
            Assert.Equal(new[] { 16.0, 25.0, 40.0, 40.0, 50.0 }, MVProtectionRuntimeDatabase.ReadMVProtectionFuseOfferData().Select(f => f.Rating).ToArray());
            Assert.Equal(6, Assert.Single(MVProtectionRuntimeDatabase.ReadMVProtectionVIPOfferData()).RatingSettings.Count);
            // The query names ConductorCore twice: the first is read by its name.
            Assert.Equal("Copper", MVCableRuntimeDatabase.ReadMVCableOfferData().Single(c => c.Designation == "MVC95Cu").ConductorCore);
        }

        [Fact]
        public void BusbarTrunkingReadsItsRangesImpedancesAndWithstand()
        {
            DataRow bar = BtsRuntimeDatabase.ReadAllBts().First();
            Assert.Equal("BarA160", bar["Designation"]);
            Assert.Equal(150000000m, bar["i2tPh"]);
            Assert.Equal("IP55", BtsRuntimeDatabase.ReadAllRange().Single()["Ip"]);
            Assert.Equal(new[] { 25000, 30000 }, BtsRuntimeDatabase.GetShortCircuitWithstand(4, 400).Rows.Cast<DataRow>().Select(r => (int)r["ShortCircuitWithstand"]).ToArray());
        }

        [Fact]
        public void RcdsAreFoundByClassAndBySwitch()
        {
            Assert.Equal(new[] { 1, 2 }, RCDDatabase.GetAllRCD(RcdClass.RCD_A));
            Assert.Equal(new[] { 1 }, RCDDatabase.FindAllRcdIdFromSwitch(2));
            Assert.Equal(9, RCDDatabase.ReadSensitivitySettings().Count);
        }

        [Fact]
        public void CascadingRaisesTheBreakingCapacityBehindABreakerOrFuse()
        {
            Assert.Equal(new[] { "MiniB16", "MiniB32", "MiniB63" }, CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndUpstreamBreaker(400, "CaseB250", 20000).Rows.Cast<DataRow>().Select(r => (string)r["FILIATION_DownCBBreaker"]).ToArray());
            Assert.Equal(36000, Assert.Single(CircuitBreakerRuntimeDatabase.GetFiliationLinkByVoltageAndTwoUpstreamBreaker(400, "CaseB630", "CaseB250", 25000).Rows.Cast<DataRow>())["FILIATION_EnhancedBrkCap"]);
            Assert.Equal(50000.0, ManualChoiceSwitchgearRuntimeDatabase.GetManualChoiceSwitchgearEnhancedBreakingCapacityWithupstreamFuse(400, "gG", 100, "MiniB16", 16));
        }

        [Fact]
        public void ModularContactorsFollowTheBreakerRating()
        {
            DataTable lamps = ModularContactorRuntimeDatabase.ReadModularContactorLampCount();
            Assert.Equal(new[] { 22, 35 }, lamps.Rows.Cast<DataRow>().Select(r => (int)r["MaxLampCount"]).OrderBy(n => n).ToArray());
        }

        [Fact]
        public void FuseAndRelayCurvesAreReadAsPoints()
        {
            Assert.Equal(101, CurveSearch.GetFuseCurve(new FuseCurveParameter { FuseId = 3 }).Identifier);
            Assert.Equal(102, CurveSearch.GetFuseCurve(new MVFuseCurveParameter { FuseId = 1 }).Identifier);
            Assert.Equal(103, CurveSearch.GetThermalRelayCurve(new ThermalRelayCurveParameter { ThermalRelayId = 2 }).Identifier);
        }
    }
}
