namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
	// ---------------------------------------------------------------------
	#region using directives

	// Standard Microsoft Framework
	using System.Data.SqlClient;
	using System.Net.Mail;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;

	// Customer Software Team
	using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Resources;

	#endregion

	/// <summary>
	/// jQuery page.
	/// </summary>
	public abstract class JQueryPage : JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools.JQueryPageBase
	{
		/// <see cref="JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools.JQueryPageBase.ErrorWindowTitleResource"/>
		protected override string ErrorWindowTitleResource
		{
			get { return EcodialDataMigrationWeb.ConversionPageErrorMessageWindowsTitle; }
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="JQueryPage"/> class.
		/// </summary>
		protected JQueryPage()
			: base()
		{ }
	}
}
