using System;
using System.Collections.Generic;
using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;
using JaldeMex.CustomerSoftware.IdqsFoundations.Internationalization;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// ICatalogueService interface definition
    /// </summary>
    public interface ICatalogueService
    {
        /// <summary>
        /// Gets the catalogue items.
        /// </summary>
        IEnumerable<Device> GetCatalogueItems();

        /// <summary>
        /// Return only CPU devices
        /// </summary>
        IEnumerable<Device> GetCatalogueCPUItems();

        /// <summary>
        /// Gets the catalogue item.
        /// </summary>
        /// <param name="reference">The reference.</param>
        Device GetCatalogueItem(string reference);

        /// <summary>
        /// Return a list of devices corresponding to the TWidoSuite reference
        /// </summary>
        List<Device> GetCatalogueTwidoItem(string reference);

        /// <summary>
        /// Return a list of devices corresponding to the TWidoSuite reference.
        /// </summary>
        /// <param name="containsEthModule">True if a TM4ES4 is in the hardware config</param>
        /// <param name="warnPowerSupply">In order to notify user of a power supply unavailability</param>
        /// <param name="warnOutputChanged">In order to notify user of an output driver change</param>
        List<Device> GetCatalogueTwidoItem(string reference, bool containsEthModule, out bool warnPowerSupply, out bool warnOutputChanged);

        /// <summary>
        /// Gets the name of the product family by family id.
        /// </summary>
        /// <param name="familyId">The family id.</param>
        GlobalObject<string> GetProductFamilyNameByFamilyId(int familyId);

        /// <summary>
        /// Gets the name of the product family by family id.
        /// </summary>
        /// <param name="familyId">The family id.</param>
        GlobalObject<string> GetProductFamilyNameByFamilyId(string familyId);

        /// <summary>
        /// Gets the product group family id by family id.
        /// </summary>
        /// <param name="familyId">The family id.</param>
        string GetGroupFamilyId(int familyId);

        /// <summary>
        /// Loads the catalog.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns>true if the catalog is loaded</returns>
        bool LoadCatalog(Version version, bool isFromSaveLicense = false);

        /// <summary>
        /// Gets the product families translations.
        /// </summary>
        Dictionary<string, GlobalObject<string>> GetProductFamiliesTranslations();

        /// <summary>
        /// Gets or sets the resource path.
        /// </summary>
        /// <value>
        /// The resource path.
        /// </value>
        string ResourcePath { get; set; }

        /// <summary>
        /// Gets the catalog resources path.
        /// </summary>
        /// <value>
        /// The catalog resources path.
        /// </value>
        string CatalogResourcesPath { get; }

        /// <summary>
        /// Gets the device description file path.
        /// </summary>
        /// <value>
        /// The device description file path.
        /// </value>
        string DeviceDescriptionFilePath { get; }

        /// <summary>
        /// Return only Option devices
        /// </summary>
        IEnumerable<Device> GetCatalogueOptionItems();

        /// <summary>
        /// Return only Cartridge devices
        /// </summary>
        IEnumerable<Device> GetCatalogueCartridgeItems();

        /// <summary>
        /// Return only Expansion devices
        /// </summary>
        IEnumerable<Device> GetCatalogueModuleItems();

        /// <summary>
        /// Return only Modem devices
        /// </summary>
        IEnumerable<Device> GetCatalogueModemItems();

        /// <summary>
        /// Maps a TwidoSuite reference to its current counterpart; the Ethernet flag defaults to
        /// false, so callers that omit it are treated as having no Ethernet module in the
        /// configuration.
        /// </summary>
        TwidoObject RetrieveSmbRef(String twidoRef, Boolean containsEthModule = false);

        /// <summary>
        /// Return the reference of the expander
        /// </summary>
        string GetExpanderReference();

        /// <summary>
        /// Compares two family ids in the same sign convention as a comparison delegate, so it can
        /// drive a sort of devices by family.
        /// </summary>
        int FamilyComparator(int item1, int item2);

        /// <summary>
        /// The catalog version read here is the one the service works from; callers comparing
        /// versions should use it rather than a version they hold.
        /// </summary>
        Version CurrentVersion { get; }

        /// <summary>
        /// Get Absolute catalog path
        /// </summary>
        string AbsoluteCatalogPath { get; }

        /// <summary>
        /// Returns untyped items; callers cast them to the scanner device type they expect. A
        /// request value of zero is used when none is given.
        /// </summary>
        IEnumerable<object> GetIoScannerDevices(int requestDevice = 0);

        /// <summary>
        /// Looks up a single scanner device by its numeric device type id.
        /// </summary>
        object GetIoScannerDeviceFromDeviceTypeId(int deviceTypeId);

        /// <summary>
        /// Get the activation information from remote service or from cache service if any error occurred
        /// </summary>
        /// <param name="familyType">Family Type</param>
        /// <returns>Activation information</returns>
        Tuple<bool, string> GetFamilyActivationInformations(FamilyType familyType);

        /// <summary>
        /// Saves the selected activation key for a family for a given version and a given season
        /// </summary>
        /// <param name="familyType">Family Type</param>
        void SaveActivationKey(FamilyType familyType);

        /// <summary>
        /// Resets the activation key for a family
        /// </summary>
        /// <param name="familyType">Family Type</param>
        void ResetActivationKey(FamilyType familyType);
        
        /// <summary>
        /// Checks if family is allowed
        /// </summary>
        /// <param name="familyType">family type</param>
        /// <returns>True if family is allowed</returns>
        bool IsFamilyAllowed(FamilyType familyType);
    }
}
