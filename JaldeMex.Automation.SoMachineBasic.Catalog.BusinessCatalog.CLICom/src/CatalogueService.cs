using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Business.Services;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.BusinessCatalog
{
    /// <summary>
    /// The device catalogue, found where the settings say. The transfer tool only registers it;
    /// the queries it does not use are not supported here.
    /// </summary>
    public class CatalogueService : ICatalogueService
    {
        private readonly ISettingsService settingsService;

        private CatalogueService(ISettingsService settingsService)
        {
            this.settingsService = settingsService;
        }

        public static CatalogueService CreateInstance(ISettingsService settingsService)
        {
            return new CatalogueService(settingsService);
        }

        public string ResourcePath { get; set; }

        public string CatalogResourcesPath { get { return ResourcePath; } }

        public string DeviceDescriptionFilePath { get { throw new NotSupportedException(); } }

        public Version CurrentVersion { get { throw new NotSupportedException(); } }

        public string AbsoluteCatalogPath { get { throw new NotSupportedException(); } }

        public IEnumerable<Device> GetCatalogueItems() { throw new NotSupportedException(); }

        public IEnumerable<Device> GetCatalogueCPUItems() { throw new NotSupportedException(); }

        public Device GetCatalogueItem(string reference) { throw new NotSupportedException(); }

        public List<Device> GetCatalogueTwidoItem(string reference) { throw new NotSupportedException(); }

        public List<Device> GetCatalogueTwidoItem(string reference, bool containsEthModule, out bool warnPowerSupply, out bool warnOutputChanged) { throw new NotSupportedException(); }

        public GlobalObject<string> GetProductFamilyNameByFamilyId(int familyId) { throw new NotSupportedException(); }

        public GlobalObject<string> GetProductFamilyNameByFamilyId(string familyId) { throw new NotSupportedException(); }

        public string GetGroupFamilyId(int familyId) { throw new NotSupportedException(); }

        public bool LoadCatalog(Version version, bool isFromSaveLicense = false) { throw new NotSupportedException(); }

        public Dictionary<string, GlobalObject<string>> GetProductFamiliesTranslations() { throw new NotSupportedException(); }

        public IEnumerable<Device> GetCatalogueOptionItems() { throw new NotSupportedException(); }

        public IEnumerable<Device> GetCatalogueCartridgeItems() { throw new NotSupportedException(); }

        public IEnumerable<Device> GetCatalogueModuleItems() { throw new NotSupportedException(); }

        public IEnumerable<Device> GetCatalogueModemItems() { throw new NotSupportedException(); }

        public TwidoObject RetrieveSmbRef(string twidoRef, bool containsEthModule = false) { throw new NotSupportedException(); }

        public string GetExpanderReference() { throw new NotSupportedException(); }

        public int FamilyComparator(int item1, int item2) { throw new NotSupportedException(); }

        public IEnumerable<object> GetIoScannerDevices(int requestDevice = 0) { throw new NotSupportedException(); }

        public object GetIoScannerDeviceFromDeviceTypeId(int deviceTypeId) { throw new NotSupportedException(); }

        public Tuple<bool, string> GetFamilyActivationInformations(FamilyType familyType) { throw new NotSupportedException(); }

        public void SaveActivationKey(FamilyType familyType) { throw new NotSupportedException(); }

        public void ResetActivationKey(FamilyType familyType) { throw new NotSupportedException(); }

        public bool IsFamilyAllowed(FamilyType familyType) { throw new NotSupportedException(); }
    }

    /// <summary>
    /// Devices of a user's own catalogue. The transfer tool only registers it.
    /// </summary>
    public class CatalogCustomService : ICatalogCustomService
    {
        public Device LoadCustomDevice(Version catalogVersion, string referencePlc) { throw new NotSupportedException(); }

        public string LoadValue(Version catalogVersion, string referencePlc, DetailFields propertyName) { throw new NotSupportedException(); }
    }
}
