using System;
using JaldeMex.SRP.CableModul;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.CableModul
{
    /// <summary>A cable sized for its load and method of installation through the kernel's sizing on
    /// the shipped catalogue and normative tables.</summary>
    [Collection("RegulationArea")]
    public class CableModulSizingTests : IDisposable
    {
        // The kernel's area, catalogue and caches as the test found them, once it ends.
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        private static double TotalSection(ICableSolutionResult result)
        {
            return result.CableSize * result.CableNumber;
        }

        [Fact]
        public void CableIsSizedForItsLoadAndMethodOfInstallation()
        {
            var session = CableModulCatalogueTests.Session();
            var manager = new CableModulManager();
            Guid cableId = manager.Open(session);
            try
            {
                var details = manager.UpdateCablePropertyOnChange(session, cableId, "EC.DC.ATT.Length", "50");
                var globalInputs = manager.GetCableGlobalInputs(session, cableId);
                var load = manager.GetCableLoadDetails(session, cableId);
                double cosPhi = 0.8;
                load.CableLoadDetailsProperties["EC.CMP.ATT.CosPhiRated"].CurrentDisplayedValue = "0.8";

                load.CableLoadDetailsProperties["LoadPowerKey"].CurrentDisplayedValue = "40";
                var results = manager.ComputeCable(session, cableId, details, globalInputs, load, 50);
                Assert.NotEmpty(results);
                foreach (var result in results)
                {
                    Assert.True(result.CableSize > 0 && result.CableNumber >= 1);
                    Assert.True(result.RatedCurrent > 0);
                    Assert.True(result.VoltageDrop > 0);
                    Assert.Equal(50, result.Length);
                    Assert.Contains(result.SizingConstraint, new[] { "ByAmpacity", "ByVoltageDrop" });
                }

                // The same load given as apparent power is the same cable.
                load.CableLoadDetailsProperties["LoadDetailEnumKey"].CurrentDisplayedValue = "kVA";
                load.CableLoadDetailsProperties["LoadPowerKey"].CurrentDisplayedValue = (40 / cosPhi).ToString();
                Assert.Equal(TotalSection(results[0]), TotalSection(manager.ComputeCable(session, cableId, details, globalInputs, load, 50)[0]), 6);

                // A tenfold load needs more copper.
                load.CableLoadDetailsProperties["LoadDetailEnumKey"].CurrentDisplayedValue = "kW";
                load.CableLoadDetailsProperties["LoadPowerKey"].CurrentDisplayedValue = "400";
                Assert.True(TotalSection(manager.ComputeCable(session, cableId, details, globalInputs, load, 50)[0]) > TotalSection(results[0]));
            }
            finally
            {
                manager.Close(cableId);
            }
        }
    }
}
