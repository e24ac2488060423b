namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Resources
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Captions of the cable method-of-installation wizard steps.
    /// </summary>
    internal static class SE_WPF_ModuleCableMoiResource
    {
        private static readonly ResourceManager resourceManager = new ResourceManager("JaldeMex.CustomerSoftware.SRP.Modules.Schema.Resources.SE_WPF_ModuleCableMoiResource", typeof(SE_WPF_ModuleCableMoiResource).Assembly);

        internal static string Grouping_Factor_title
        {
            get { return resourceManager.GetString("Grouping_Factor_title", CultureInfo.CurrentUICulture); }
        }

        internal static string Results
        {
            get { return resourceManager.GetString("Results", CultureInfo.CurrentUICulture); }
        }
    }
}
