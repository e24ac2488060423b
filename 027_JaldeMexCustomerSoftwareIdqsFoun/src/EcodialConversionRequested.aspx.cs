namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
	#region using directives

	// Standard Microsoft Framework
	using System;
	using System.Globalization;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;

	// Customer Software Team
	using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Resources;

	#endregion

	/// <see cref="System.Web.UI.Page"/>
	public class EcodialConversionRequested : StandardPage
	{
	#region Fields

		/// <summary>
		/// The first generated Html.
		/// </summary>
		protected HtmlHead Head1;

		/// <summary>
		/// The form.
		/// </summary>
		protected HtmlForm form1;

		/// <summary>
		/// The <see cref="EcodialConversion"/> label.
		/// </summary>
		protected Label EcodialConversionLabel;

		/// <summary>
		/// The data conversion request label.
		/// </summary>
		protected Label DataConversionRequestLabel;

		/// <summary>
		/// The 'How to' group label.
		/// </summary>
		protected Literal HowToLabel;

		/// <summary>
		/// The 'How to group' explanation label.
		/// </summary>
		protected Label HowToExplanationLabel;

		/// <summary>
		/// The main page link.
		/// </summary>
		protected LinkButton mainPageLink;

	#endregion
		/// <see cref="System.Web.UI.Control.Load"/>
		protected void Page_Load(object sender, EventArgs e)
		{
			this.Initialize();
			this.mainPageLink.PostBackUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}={2}&{3}={4}", EcodialConversion.PageName, "language", this.cultureParameter, "version", this.ecodialVersionParameter);
		}

		/// <summary>
		/// Sets the labels.
		/// </summary>
		protected override void SetLabels()
		{
			this.Page.Title = EcodialDataMigrationWeb.WebPagesPageTitle;
			this.EcodialConversionLabel.Text = EcodialDataMigrationWeb.WebPagesEcodialConversionLabel;
			this.DataConversionRequestLabel.Text = EcodialDataMigrationWeb.WebPagesDataConversionRequestLabel;
			this.HowToLabel.Text = EcodialDataMigrationWeb.EcodialConversionRequestedPageHowToLabel;
			this.HowToExplanationLabel.Text = EcodialDataMigrationWeb.EcodialConversionRequestedPageHowToExplanationLabel;
			this.mainPageLink.Text = EcodialDataMigrationWeb.EcodialConversionRequestedPageAnotherRequestLabel;
		}
	}
}
