namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
	// ---------------------------------------------------------------------
	#region using directives

	// Standard Microsoft Framework
	using System;
	using System.Data.SqlClient;
	using System.Web;
	using System.Web.UI;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;
	using JaldeMex.CustomerSoftware.EcodialDataMigrationConversionService;
	using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Resources;

	#endregion

	/// <see cref="System.Web.UI.Page"/>
	public class ConvertedEcodialDataDownload : JQueryPage
	{
	#region Members

		private EcodialDataMigrationServiceClient serviceClient;
		private string cultureParameter;

	#endregion
	#region Fields

		/// <summary>
		/// The 'Converted Data Access' label.
		/// </summary>
		protected Label ConvertedDataAccessLabel;

		/// <summary>
		/// The 'Data Migration' label.
		/// </summary>
		protected Label DataMigrationLabel;

		/// <summary>
		/// The 'How to' group label.
		/// </summary>
		protected Literal HowToLabel;

		/// <summary>
		/// The 'How to' group explanation label.
		/// </summary>
		protected Label HowToExplanationLabel;

		/// <summary>
		/// The 'Email' label.
		/// </summary>
		protected Label LogOnLabel;

		/// <summary>
		/// The Email input.
		/// </summary>
		protected TextBox logOnInput;

		/// <summary>
		/// The 'Password' label.
		/// </summary>
		protected Label PasswordLabel;

		/// <summary>
		/// The password input.
		/// </summary>
		protected TextBox passwordInput;

		/// <summary>
  		/// The registration button.
		/// </summary>
		protected Button registration;

		/// <summary>
		/// The 'Requested Fields' label.
		/// </summary>
		protected Label RequestedFieldsLabel;

		// For debugging purpose
		/// <summary>
		/// The debug label.
		/// </summary>
		protected Label debugLabel;

	#endregion
		/// <see cref="System.Web.UI.Control.Load"/>
		public ConvertedEcodialDataDownload()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);
		}

		/// <see cref="System.Web.UI.Control.Unload"/>
		private void Page_Unload(object sender, EventArgs e)
		{
			if (this.serviceClient != null)
			{
				try
				{
					this.serviceClient.Close();
				}
				catch (Exception)
				{
					this.serviceClient.Abort();
				}
				this.serviceClient = null;
			}
		}

		/// <see cref="System.Web.UI.Control.Load"/>
		protected void Page_Load(object sender, EventArgs e)
		{
			this.serviceClient = new EcodialDataMigrationServiceClient("EcodialDataMigrationServiceSoap");
			this.cultureParameter = this.Request.QueryString["language"];
			this.InitializeCultureElements();
		}

		/// <summary>
		/// Validate login.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void Validate(object sender, EventArgs e)
		{
			this.errorMessage = string.Empty;
			string download = this.serviceClient.GetFileUriAfterLogOn(this.logOnInput.Text, this.passwordInput.Text);
			this.passwordInput.Text = string.Empty;
			if (false == string.IsNullOrEmpty(download))
			{
				this.Response.Redirect(download);
			}
			else
			{
				// Identification attempt failed
				this.errorMessage = EcodialDataMigrationWeb.InvalidAuthenticationDataError;
				this.ShowErrorMessage();
				Log("Identification failed!");
			}
		}

		// For debugging purpose
		private void Log(string text)
		{
		}

		private void InitializeCultureElements()
		{
			StandardPage.SetCulture(this.cultureParameter);
			this.SetLabels();
		}

		private void SetLabels()
		{
			this.Page.Title = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPageTitle;
			this.ConvertedDataAccessLabel.Text = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPageConvertedDataAccessLabel;
			this.DataMigrationLabel.Text = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPageDataMigrationLabel;
			this.HowToLabel.Text = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPageHowToLabel;
			this.HowToExplanationLabel.Text = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPageHowToExplanationLabel;
			this.LogOnLabel.Text = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPageLoginLabel;
			this.PasswordLabel.Text = EcodialDataMigrationWeb.ConvertedEcodialDataDownloadPagePasswordLabel;
			this.RequestedFieldsLabel.Text = EcodialDataMigrationWeb.WebPagesRequestedFieldsLabel;
			this.registration.Text = EcodialDataMigrationWeb.WebPagesSubmitLabel;
		}
	}
}
