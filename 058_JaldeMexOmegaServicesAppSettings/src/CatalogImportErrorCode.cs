/*
 * Lists the reasons a catalog import can fail, from a corrupted or incomplete archive to version
 * and installed-software mismatches; Undefined, the first member, is the enum's default value.
 */
namespace JaldeMex.Omega.Services.AppSettings.CatalogImport
{
    public enum CatalogImportErrorCode
    {
        Undefined,
        CorruptedArchiveFile,
        MissingDevicesDirectory,
        MissingLoadsDirectory,
        MissingChangelogFile,
        MissingCountryCatalogFile,
        MissingConfigFile,
        CatalogDowngrade,
        CatalogNotSupported,
        SoftwareNotInstalled,
        NoApplicationInstalled,
        IncompatibleApplicationVersion,
        BadCatalogVersionFile,
        CatalogVersionError,
        BadCatalogArchiveFile,
        ApplicationIsNotCompatible,
    }
}
