namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// Holds the element names used when a device's type is read from the catalog XML.
    /// </summary>
    public class CatalogConstantName
    {
        public const string XmlNamePlcType = "PlcType";
        public const string XmlNameCartridgeType = "CartridgeType";
        public const string XmlNameExpansionType = "ModuleType";
        /// <summary>
        /// Expansion modules use the element name "ModuleType", not "ExpansionType".
        /// </summary>
        public const string XmlNameModemType = "ModemType";
    }
}
