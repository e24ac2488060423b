namespace JaldeMex.Omega.Configuration
{
    /// <summary>
    /// The configuration values that services resolve through DIHelper; ConfigSettings implements it.
    /// </summary>
    public interface IConfigSettings
    {
        string GlobalAESKey { get; }
        string UserDataFolder { get; }
        string PreferencesFileName { get; }
        string CatalogFolderPath { get; }
        string CatalogVersionFileName { get; }
        bool IsIntegratorVersion { get; }
    }
}
