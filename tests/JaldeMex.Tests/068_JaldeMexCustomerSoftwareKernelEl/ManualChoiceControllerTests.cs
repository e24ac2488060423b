namespace JaldeMex.Tests.ElectricalManualChoiceController
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Globalization;
    using System.Linq;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Wishes;
    using JaldeMex.Tests.ElectricalDataApi;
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
}
