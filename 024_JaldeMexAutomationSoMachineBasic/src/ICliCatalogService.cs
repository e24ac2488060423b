using JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog;


namespace JaldeMex.Automation.SoMachineBasic.Catalog.ServicesCatalog
{
    /// <summary>
    /// CLI Catalog Service interface definition
    /// </summary>
    public interface ICliCatalogService
    {
    /// <summary>
    /// The path is returned through the ref argument rather than a return value.
    /// </summary>
    void GetAbsoluteCatalogPath( ref string catalogPath );
    /// <summary>
    /// The property readers share one pattern: they return false when the value cannot be read, and
    /// the ref argument receives the value on success.
    /// </summary>
    bool GetStringProperty( string  reference,
                            string  property,
                        ref string  value );
    /// <summary>
    /// Marked not CLS compliant because it exposes ushort.
    /// </summary>
    [System.CLSCompliant(false)]
    bool GetUshortProperty( string    reference,
                            string    property,
                            ref ushort    value );
    bool GetBoolProperty  ( string    reference,
                            string    property,
                        ref bool      value );
    bool GetIntProperty   ( string    reference,
                            string    property,
                        ref int       value );
    /// <summary>
    /// Despite its name, this reader fills a 32-bit uint, not a ulong.
    /// </summary>
    bool GetUlongProperty( string    reference,
                            string    property,
                            ref uint    value );
    /// <summary>
    /// Fills the ref array with the references of every device of the given equipment type.
    /// </summary>
    bool GetEquipIds      ( string    equipType,
                            ref string[] references );
    /// <summary>
    /// Finds the device reference whose type value matches, within the given equipment type.
    /// </summary>
    bool LookupDevice     ( string    equipType,
                            ushort    typeValue,
                            ref  string device );
    /// <summary>
    /// The type node name selects which element is checked, for example the names in
    /// CatalogConstantName; isCpu marks a controller check.
    /// </summary>
    bool IsValidDeviceType( ushort    typeValue,
                            JaldeMex.Automation.SoMachineBasic.Catalog.EntitiesCatalog.Device  device,
                            string    typeNodeName , bool isCpu = false );
    }
}
