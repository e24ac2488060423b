using System.Globalization;
using System.Web;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Sends an upload larger than the site's maximum request length to the error page, with the request's language
    /// and versions, as the Ecodial site (027) does; nothing else leads to this site's error page.
    /// </summary>
    public class MaxRequestLengthCatchModule : JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools.MaxRequestLengthCatchModuleBase
    {
        protected override void RedirectToErrorPage(HttpContext context)
        {
            context.Response.Redirect(string.Format(CultureInfo.InvariantCulture, "{0}?{1}={2}&{3}={4}&{5}={6}", Error.PageName, "language", context.Request.QueryString["language"], "version", context.Request.QueryString["version"], StandardPage.ParameterIdSpecVersion, context.Request.QueryString[StandardPage.ParameterIdSpecVersion]));
        }
    }
}
