namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
    using JaldeMex.Tests.ElectricalDataApi;
    using JaldeMex.Tests.KernelController063;
    using Xunit;

    /// <summary>The fuse picked in the database viewer, looked up in the catalogue through the
    /// provider the catalogue is opened with. (Building the solution itself creates a fuse
    /// component, whose electrical properties load from the parameter files that the catalogue
    /// data ships; those are not here.)</summary>
    [Collection("RegulationArea")]
    public class ManualChoiceFuseSolutionTests : IDisposable
    {
        private readonly ElectricalDataApiCatalogueScope scope = new ElectricalDataApiCatalogueScope();
        private readonly ElectricalDataApiFakeFactory provider = ElectricalDataApiFakeFactory.UseAsCatalogue();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        private sealed class Choice : IFuseProtectionChoice
        {
            public string FuseTechnology { get; set; }
            public string FuseType { get; set; }
            public string FuseSize { get; set; }
            public double FuseRating { get; set; }
        }

        [Fact]
        public void TheSelectionIsLookedUpAndNoMatchingRowGivesNoSolution()
        {
            var table = new DataTable();
            table.Columns.Add("FuseId", typeof(int));
            this.provider.Result = sql => table;
            var choice = new Choice { FuseSize = "14x51", FuseTechnology = "DIN", FuseType = "aM", FuseRating = 25 };

            Assert.Null(FuseManualChoiceController.BuildDbSolutionFromUserSelection(choice));

            // The selection is bound in the order of the query: size, technology, type, rating; with
            // neither neutral nor carrier nor voltage, nothing else.
            Assert.Equal(new object[] { "14x51", "DIN", "aM", 25.0 }, this.provider.LastParameters.Select(p => p.Value).ToArray());
            Assert.Contains("FROM Fuse  INNER JOIN FuseTypeBreakingCapacity", this.provider.LastCommandText);
            Assert.DoesNotContain("FuseCarrier", this.provider.LastCommandText);
        }
    }

    /// <summary>The value lists that each property of a cascade offers.</summary>
    public class ManualChoiceValueListTests
    {
        [Fact]
        public void ValuesAreAddedOnceInFirstSeenOrderAndFormattedInTheCurrentCulture()
        {
            List<string> values = PropertiesSelectorController.ConvertIEnumerableToStringList(new[] { "b", "a", "b" });
            Assert.Equal(new[] { "b", "a" }, values);
            Assert.Same(values, PropertiesSelectorController.AddIEnumerableToStringList(new[] { "a", "c" }, values));
            Assert.Equal(new[] { "b", "a", "c" }, values);

            CultureInfo previous = CultureInfo.CurrentCulture;
            try
            {
                CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
                Assert.Equal(new[] { "2,5", "16" }, PropertiesSelectorController.ConvertIEnumerableToStringList(new[] { 2.5, 16.0, 2.5 }));
                Assert.Equal(2.5, PropertiesSelectorController.ConvertManualStringValueToDouble("2,5"));
            }
            finally
            {
                CultureInfo.CurrentCulture = previous;
            }
            Assert.Throws<ArgumentNullException>(() => PropertiesSelectorController.AddIEnumerableToStringList((IEnumerable<int>)null, new List<string>()));
        }
    }
    /// <summary>The cable cascade on the shipped catalogue: each choice narrows the next list, and the
    /// last choices build the cable solution.</summary>
    [Collection("RegulationArea")]
    public class ManualChoiceCableCascadeTests
    {
        [Fact]
        public void ChoicesNarrowTheListsAndBuildTheCableSolution()
        {
            using (ElectricalDataApiCatalogueScope.Shipped("EuropeCenelec"))
            {
                var cable = ElectricalEquipmentResources.Instance.ElectricalComponentFactory.CreateCable();
                var controller = new CableManualChoiceController(null, cable);
                controller.SetChooseOrderListWithFirstNoneEmptyInValueList();

                // Multi-conductor cables in the catalogue: three phases alone, or with neutral and PE.
                Assert.Equal("MultiConductor", controller.LiveConductorType.Value);
                Assert.Contains("_3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE", controller.ConductorConstitution.ValueList.Keys);
                controller.ConductorConstitution.Value = "_3P_TrueN_TruePE_FalsePEN_FalseNr_TrueMulti_FalseInsulated_FalseSepPE";
                controller.Insulation.Value = "PR";
                Assert.Equal(new[] { "Copper" }, controller.PhaseConductorCore.ValueList.Keys);
                Assert.Equal("240", controller.PhaseConductorCrossSectionArea.ValueList.Keys.Last());

                // The 25 mm² cable of the catalogue has a 25 mm² neutral and a 16 mm² PE.
                controller.PhaseConductorCrossSectionArea.Value = "25";
                Assert.Equal(new[] { "16" }, controller.PEConductorCrossSectionArea.ValueList.Keys);

                var solution = (CableSolution)controller.BuildSelectedSolution();
                Assert.Equal(25e-6, solution.PhaseCsa, 12);
                Assert.Equal(1, solution.PhaseConductorNumber);
                Assert.Equal(3, solution.PhaseCount);
                Assert.Equal(25, solution.NeutralConductorResult.OfferConductorSection);
                Assert.Equal(16e-6, solution.PEOrPENCsa, 12);
                Assert.False(solution.HalfNeutral);
            }
        }
    }

    /// <summary>The busways proposed by the sizing, chosen among by hand.</summary>
    [Collection("RegulationArea")]
    public class BtsManualChoiceTests
    {
        [Fact]
        public void TheProposedBuswaysOfARangeOfferEachOfTheirDesignations()
        {
            using (new KernelNetworkScope())
            {
                var proposed = new SolutionCollection(BtsSolutionRepository.Instance.ReadAllBtsSolution());
                var controller = new BtsManualChoiceController(proposed, null);

                // Both busways of the range are offered (only the first, BarA160, was).
                Assert.Equal(new[] { "BarA160", "BarA250" }, controller.Designation.ValueList.Keys.OrderBy(d => d));
            }
        }

        [Fact]
        public void AProposedBuswayOfAnObsoleteRangeIsFoundWhenChosen()
        {
            using (new KernelNetworkScope())
            {
                DataRow range = BtsRuntimeDatabase.ReadAllRange().First();
                DataRow obsoleteRange = range.Table.Clone().Rows.Add(range.ItemArray);
                obsoleteRange["Old"] = true;
                List<BtsSolution> proposed = BtsRuntimeDatabase.ReadAllBts().Select(row => new BtsSolution(new BtsDataSolution(row) { Range = new BtsRange(obsoleteRange) })).ToList();
                var controller = new BtsManualChoiceController(new SolutionCollection(proposed), null);
                BtsSolution chosen = proposed.Single(b => b.Designation == "BarA250");
                controller.Range.Value = chosen.RangeDesignation;
                controller.Designation.Value = chosen.Designation;
                controller.Constitution.Value = chosen.ConstitutionString;

                // The choice was looked for among the busways whose obsolete flag matched the one shown, false until an
                // obsolete busway had been found: none was.
                Assert.Same(chosen, controller.BuildSelectedSolution());
            }
        }
    }
}
