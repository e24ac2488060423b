using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Base page with jQuery error window.
    /// </summary>
    public abstract class JQueryPage : JQueryPageBase
    {
        /// <summary>
        /// Title of the error window.
        /// </summary>
        protected override string ErrorWindowTitleResource
        {
            get
            {
                // The title is looked up in the culture active at the time of the call, so it
                // follows the culture the page has set.
                return Resources.IDSpecDataMigrationWeb.ConversionPageErrorMessageWindowsTitle;
            }
        }
    }
}
