namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
	// ---------------------------------------------------------------------
	#region using directives

	// Standard Microsoft Framework
	using System.Globalization;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;

	using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices;

	#endregion

	/// <summary>
	/// <see cref="IHttpModule"/> that handles the case where the size of the uploaded file exceeds the limit 
	/// configured in <c>configuration/system.web/httpRuntime</c> (in <c>maxRequestLength</c>).
	/// </summary>
	public class MaxRequestLengthCatchModule : PACE.CSConnectedServices.Tools.MaxRequestLengthCatchModuleBase
	{
		/// <summary>
		/// Redirects to the error page.
		/// </summary>
		protected override void RedirectToErrorPage(HttpContext context)
		{
			context.Response.Redirect(string.Format(CultureInfo.InvariantCulture, "{0}?{1}={2}&{3}={4}", Error.PageName, "language", context.Request.QueryString["language"], "version", context.Request.QueryString["version"]));
		}
	}
}
