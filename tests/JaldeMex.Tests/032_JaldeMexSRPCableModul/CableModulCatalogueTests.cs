using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.SRP.CableModul;
using Xunit;

namespace JaldeMex.Tests.CableModul
{
    /// <summary>
    /// A cable session over the kernel's runtime catalogue (its database and the regulation area's
    /// parameter files): the session, the method of installation, the cable inputs, the sizing and
    /// the voltage drop.
    /// </summary>
    [Collection("RegulationArea")]
    public class CableModulCatalogueTests
    {
        private static CableModulManager.CableModulSessionInfo Session()
        {
            ElectricalResourcesResources.Instance.IsRegulationAreaSupported = true;
            ElectricalResourcesResources.Instance.RegulationAreaSetting = "EuropeCenelec";
            CableModulManager.CableStorageDirectory = Path.Combine(Path.GetTempPath(), "CableStorage032_" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            return new CableModulManager.CableModulSessionInfo
            {
                Path = RuntimeDatabaseManager.KernelManager.DatabaseInfo.FileName,
                RegulationArea = "EuropeCenelec",
                CultureInfoString = "en-US"
            };
        }

        [Fact]
        public void SessionStoresItsCableUntilClosed()
        {
            var session = Session();
            var manager = new CableModulManager();
            Guid cableId = manager.Open(session);
            string cableFile = CableModulManager.CableStorageDirectory + "CABL_" + cableId;
            Assert.True(File.Exists(cableFile));
            Assert.True(File.Exists(CableModulManager.CableStorageDirectory + "MOIW_" + cableId));
            // The stored cable is read back whole.
            Assert.NotNull(manager.GetCableDetails(session, cableId));

            // One session per manager.
            Assert.Equal(Guid.Empty, manager.Open(session));

            Assert.True(manager.Close(cableId));
            Assert.False(File.Exists(cableFile));
            Assert.False(manager.Close(cableId));
            Assert.Throws<KeyNotFoundException>(() => manager.GetCableDetails(session, cableId));
        }

        private static double TotalSection(ICableSolutionResult result)
        {
            return result.CableSize * result.CableNumber;
        }

        [Fact]
        public void CableIsSizedForItsLoadAndMethodOfInstallation()
        {
            var session = Session();
            var manager = new CableModulManager();
            Guid cableId = manager.Open(session);
            try
            {
                // Another situation from the ones offered sets the method of installation.
                var situation = (IModuleElectricalCollectionProperty)manager.GetMethodOfInstallation(session, cableId).MoiProperties["EC.CBL.MOI.ATT.Situation"];
                string chosen = situation.DisplayedValues.Last(value => value != situation.CurrentDisplayedValue);
                var methodOfInstallation = manager.UpdateMethodOfInstallationWithProperty(session, cableId, "EC.CBL.MOI.ATT.Situation", chosen);
                Assert.Equal(chosen, methodOfInstallation.MoiProperties["EC.CBL.MOI.ATT.Situation"].CurrentDisplayedValue);
                Assert.False(string.IsNullOrEmpty(methodOfInstallation.ReferenceMethod));

                var details = manager.UpdateCablePropertyOnChange(session, cableId, "EC.DC.ATT.Length", "50");
                var globalInputs = manager.GetCableGlobalInputs(session, cableId);
                var load = manager.GetCableLoadDetails(session, cableId);
                double cosPhi = double.Parse(load.CableLoadDetailsProperties["EC.CMP.ATT.CosPhiRated"].CurrentDisplayedValue);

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

        [Fact]
        public void VoltageDropGrowsWithLengthAndNamesABadInput()
        {
            var session = Session();
            var manager = new CableModulManager();
            var inputs = manager.GetVoltageDropInputsDetails(session);
            var values = inputs.VoltageDropInputsDetailProperties;
            values["PhaseCsamm2Key"].CurrentDisplayedValue = "16";
            values["LoadPowerKey"].CurrentDisplayedValue = "20";
            double drop = manager.ComputeVoltageDropForCable(session, inputs);
            Assert.True(drop > 0);

            values["LengthKey"].CurrentDisplayedValue = "10";
            Assert.Equal(2 * drop, manager.ComputeVoltageDropForCable(session, inputs), 6);

            // An input that does not parse is reported by its key.
            values["PhaseCsamm2Key"].CurrentDisplayedValue = "";
            Assert.Equal("PhaseCsamm2Key", Assert.Throws<ArgumentException>(() => manager.ComputeVoltageDropForCable(session, inputs)).Message);
        }
    }
}
