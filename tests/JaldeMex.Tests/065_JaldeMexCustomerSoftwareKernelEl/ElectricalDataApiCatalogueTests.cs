namespace JaldeMex.Tests.ElectricalDataApi
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using Xunit;

    /// <summary>The catalogue searches of 065 and 073, run with their own SQL on the shipped catalogue,
    /// which the kernel opens for the EuropeCenelec area through the Access stand-in. Afterwards the
    /// catalogue goes back to the provider and settings the other tests left.</summary>
    [Collection("RegulationArea")]
    public class ElectricalDataApiCatalogueTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        [Fact]
        public void BreakerSearchTakesTheRangesAndBreakersThatFitTheCurrent()
        {
            // 065's range table, filtered in 073 for a 90 A standard feeder: only the moulded-case range reaches it.
            List<DataRow> ranges = CircuitBreakerRuntimeDatabase.SelectBreakersRangeOptimised(90, 10, IProtectApplication.Standard, false, true, false, false, false);
            DataRow range = Assert.Single(ranges);
            Assert.Equal("CaseB", range["BREAKERRANGE_Range"]);

            List<DataRow> breakers = CircuitBreakerRuntimeDatabase.GetCircuitBreakersFromBreakerRangeAndTripUnitFamily(range, null, false, 90, 10, IProtectApplication.Standard, false).ToList();
            // Each in its 3-pole version and its 4-pole ones (4P3d, 4P4d).
            Assert.Equal(new[] { "CaseB100 3P3d", "CaseB100 4P3d", "CaseB100 4P4d", "CaseB250 3P3d", "CaseB250 4P3d", "CaseB250 4P4d" },
                breakers.Select(row => row["BREAKER_Designation"] + " " + row["BREAKER_InterruptedPoles"] + "P" + row["TU_DetectedPoles"] + "d").OrderBy(d => d).ToArray());
            Assert.Equal((short)0, breakers[0]["WARNING_ON_NBPOLE"]);
            Assert.Equal(0.0, (double)breakers[0]["TECH_CalculatedIr"]);

            // The optimised search bounds both ratings from above too, and tests the application bit with mod and ^.
            List<DataRow> bounded = CircuitBreakerRuntimeDatabase.GetCircuitBreakersOptimized(new[] { 1, 2 }, null, 400, WithDrawability.Undetermined, SwitchgearStandardTypeOf.IEC,
                MesureType.None, IProtectApplication.Standard, 20, 70, 5, false, false, 0, 0).ToList();
            Assert.Equal(new[] { 20.0, 32.0, 63.0 }, bounded.Select(row => (double)row["TU_Rating"]).Distinct().OrderBy(r => r).ToArray());
            Assert.Equal(new[] { "MA32", "MA63" }, CircuitBreakerRuntimeDatabase.GetCircuitBreakersOptimized(new[] { 1, 2 }, null, 400, WithDrawability.Undetermined, SwitchgearStandardTypeOf.IEC,
                MesureType.None, IProtectApplication.Motor, 20, 70, 5, false, false, 0, 0).Select(row => (string)row["TU_Designation"]).OrderBy(d => d).ToArray());
        }

        [Fact]
        public void BreakingCapacitiesAndStandaloneRcdsAreReadPerBreaker()
        {
            // The first voltage band reaching 400 V gives each breaker's Icu (IEC) or Icn (household).
            Assert.Equal(36000.0, CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData(400, SwitchgearStandardTypeOf.IEC, 4));
            Assert.Equal(10000.0, CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData(400, SwitchgearStandardTypeOf.HouseholdOrAnalog, 1));
            Assert.True(double.IsNaN(CircuitBreakerRuntimeDatabase.LoadBreakingCapacityData(690, SwitchgearStandardTypeOf.IEC, 4)));

            // Without candidate breakers only the RCDs that stand alone remain, flagged as not integrated (0).
            DataRow rcd = Assert.Single(CircuitBreakerRuntimeDatabase.GetDDRByBreakersId(new DataRow[0], 1));
            Assert.Equal(2, rcd["RCD_RCDId"]);
            Assert.Equal((short)0, rcd["RCD_INTEGRATION"]);
        }

        [Fact]
        public void CableSearchReturnsTheSmallestFittingSectionsFirst()
        {
            var wishes = new CableSolutionWishes
            {
                LiveConductorType = CableLiveConductorType.ThreeLive,
                Polarity = PolarityEnumeration.SinglePhaseTwoWire,
                Insulation = CableInsulation.Pr,
                PhaseCore = DistributedConstantConductorCore.Copper,
                NeutralCore = DistributedConstantConductorCore.Copper,
                PeCore = DistributedConstantConductorCore.Copper,
                PenCore = DistributedConstantConductorCore.NotDefined,
                PhaseCsa = 16,
                NeutralCsa = 16,
                PeCsa = 16,
                SolutionLimit = 2,
            };

            Assert.Equal(new[] { 16.0, 25.0 }, CableRuntimeDatabase.GetCables(wishes).Select(cable => cable.PhaseCsa).ToArray());
            Assert.Equal(120.0, CableRuntimeDatabase.GetMaxPECsa(wishes));
            Assert.Equal(new[] { "PR", "Pvc" }, CableSearch.Insulations.OrderBy(name => name, StringComparer.Ordinal).ToArray());
        }

        [Fact]
        public void TransformerSearchFiltersOnVoltagesAndConnections()
        {
            Assert.Equal(410.0, TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(400, false));
            Assert.Null(TransformerSearch.ReadNoLoadVoltageAssociatedToVrOfTransformer(230, false));

            Assert.Equal(new List<double> { 250000, 400000, 630000, 800000, 1000000 },
                TransformerSearch.ReadListAuthorizedRatingOfTransformerMethod1(50, "MineralOil", 20000, 410, "Normal", "D", "yn", false));
            Assert.Empty(TransformerSearch.ReadListAuthorizedRatingOfTransformerMethod1(50, "Dry", 20000, 410, "Normal", "D", "yn", false));
        }

        [Fact]
        public void UpsSearchReadsTheHighVoltageTransformerVoltagesFromTheHvLvTables()
        {
            Assert.Equal(new List<double> { 400 }, UpsSearch.ReadListAuthorizedVrOfTransformer(false, 50));
        }

        [Fact]
        public void UpsSearchReadsTheHighVoltageTransformerChoicesFromTheHvLvTables()
        {
            Assert.Equal(new[] { "MineralOil" }, UpsSearch.ReadListAuthorizedInsulationOfTransformerMethod1(50, 20000, 400));
            Assert.Equal(new[] { 410 }, UpsSearch.ReadListAuthorizedVrOutputNoLoadOfTransformerMethod1(50, "MineralOil", 20000));
            Assert.Equal(new[] { "Normal" }, UpsSearch.ReadListAuthorizedLossesTypeOfTransformerMethod1(50, "MineralOil", 20000, 410));
            Assert.Equal(new[] { "D" }, UpsSearch.ReadListAuthorizedPrimaryConnectionOfTransformerMethod1(50, "MineralOil", 20000, 410, "Normal"));
            Assert.Equal(new[] { "yn" }, UpsSearch.ReadListAuthorizedSecondaryConnectionOfTransformerMethod1(50, "MineralOil", 20000, 410, "Normal", "D"));
            Assert.Equal(new List<double> { 250000, 400000, 630000, 800000, 1000000 },
                UpsSearch.ReadListAuthorizedRatingOfTransformerMethod1(50, "MineralOil", 20000, 410, "Normal", "D", "yn", false));
        }
    }
}
