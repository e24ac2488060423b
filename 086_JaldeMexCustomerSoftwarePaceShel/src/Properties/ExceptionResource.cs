using System.Globalization;
using System.Resources;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Properties
{
    /// <summary>
    /// The toolkit's error texts, looked up in the current UI culture.
    /// </summary>
    internal static class ExceptionResource
    {
        private static readonly ResourceManager resourceManager = new ResourceManager(
            "JaldeMex.CustomerSoftware.Pace.ShellToolkit.Properties.ExceptionResource",
            typeof(ExceptionResource).Assembly);

        internal static CultureInfo Culture { get; set; }

        /// <summary>The template part {0} was not found.</summary>
        internal static string OnApplyTemplateExceptionPartNotFound { get { return resourceManager.GetString("OnApplyTemplateExceptionPartNotFound", Culture); } }

        /// <summary>Error</summary>
        internal static string ExceptionTitle { get { return resourceManager.GetString("ExceptionTitle", Culture); } }

        /// <summary>The document could not be opened.</summary>
        internal static string DocumentOpeningException { get { return resourceManager.GetString("DocumentOpeningException", Culture); } }
    }
}
