namespace JaldeMex.CustomerSoftware.SRP.Diagram.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Accessor of the diagram's localized strings (Properties/Resources.resx).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (resourceManager == null)
                {
                    resourceManager = new ResourceManager("JaldeMex.CustomerSoftware.SRP.Diagram.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>
        /// The help text shown on an empty diagram.
        /// </summary>
        internal static string EmptyDiagram_HelpText
        {
            get { return ResourceManager.GetString("EmptyDiagram_HelpText", Culture); }
        }
    }
}
