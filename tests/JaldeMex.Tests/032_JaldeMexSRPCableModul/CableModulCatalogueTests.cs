using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.SRP.CableModul;
using JaldeMex.Tests.ElectricalDataApi;
using Xunit;

namespace JaldeMex.Tests.CableModul
{
    /// <summary>
    /// A cable session over the kernel's runtime catalogue (its database and the regulation area's
    /// parameter files): the session, the method of installation and the voltage drop.
    /// </summary>
    [Collection("RegulationArea")]
    public class CableModulCatalogueTests : IDisposable
    {
        // The kernel's area, catalogue and caches as the test found them, once it ends.
        private readonly ElectricalDataApiCatalogueScope scope = ElectricalDataApiCatalogueScope.Shipped();

        public void Dispose()
        {
            this.scope.Dispose();
        }

        internal static CableModulManager.CableModulSessionInfo Session()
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
            // Without its wishes file it is not read back at all.
            File.Delete(CableModulManager.CableStorageDirectory + "MOIW_" + cableId);
            Assert.Null(manager.GetCableDetails(session, cableId));

            // One session per manager.
            Assert.Equal(Guid.Empty, manager.Open(session));

            Assert.True(manager.Close(cableId));
            Assert.False(File.Exists(cableFile));
            Assert.False(manager.Close(cableId));
            Assert.Throws<KeyNotFoundException>(() => manager.GetCableDetails(session, cableId));
        }

        [Fact]
        public void MethodOfInstallationFollowsTheChosenLiveConductorType()
        {
            var session = Session();
            var manager = new CableModulManager();
            Guid cableId = manager.Open(session);
            try
            {
                // Another live conductor type from the ones offered sets another method of installation and its drawing.
                var before = manager.GetMethodOfInstallation(session, cableId);
                var liveConductorType = (IModuleElectricalCollectionProperty)before.MoiProperties["EC.CBL.ATT.LiveConductorType"];
                string chosen = liveConductorType.DisplayedValues.Last(value => value != liveConductorType.CurrentDisplayedValue);
                var methodOfInstallation = manager.UpdateMethodOfInstallationWithProperty(session, cableId, "EC.CBL.ATT.LiveConductorType", chosen);
                Assert.Equal(chosen, methodOfInstallation.MoiProperties["EC.CBL.ATT.LiveConductorType"].CurrentDisplayedValue);
                Assert.False(string.IsNullOrEmpty(methodOfInstallation.ReferenceMethod));
                Assert.NotEqual(before.ReferenceMethod, methodOfInstallation.ReferenceMethod);
                Assert.NotEqual("", methodOfInstallation.PictureKey);
                Assert.NotEqual(before.PictureKey, methodOfInstallation.PictureKey);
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
            values["CosPhiKey"].CurrentDisplayedValue = "0.8";
            double drop = manager.ComputeVoltageDropForCable(session, inputs);
            // A percentage: well under one for 5 m of 16 mm² at 20 kW, the current coming from the given cos phi and voltage.
            Assert.InRange(drop, 1e-3, 1);

            values["LengthKey"].CurrentDisplayedValue = "10";
            Assert.Equal(2 * drop, manager.ComputeVoltageDropForCable(session, inputs), 6);

            // The current is the load's at the given voltage too: half the voltage, twice the current, four times the drop.
            double voltage = double.Parse(values["LoadVoltageKey"].CurrentDisplayedValue);
            values["LoadVoltageKey"].CurrentDisplayedValue = (voltage / 2).ToString();
            Assert.Equal(8 * drop, manager.ComputeVoltageDropForCable(session, inputs), 6);

            // An input that does not parse is reported by its key.
            values["PhaseCsamm2Key"].CurrentDisplayedValue = "";
            Assert.Equal("PhaseCsamm2Key", Assert.Throws<ArgumentException>(() => manager.ComputeVoltageDropForCable(session, inputs)).Message);
        }
    }
}
