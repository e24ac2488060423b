using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// IdSpec conversion requested page.
    /// </summary>
    public class IdSpecConversionRequested : StandardPage
    {
        /// <summary>
        /// Form.
        /// </summary>
        protected HtmlForm form1;

        /// <summary>
        /// Idspec conversion.
        /// </summary>
        protected Label IdSpecConversionLabel;

        /// <summary>
        /// Data conversion request.
        /// </summary>
        protected Label DataConversionRequestLabel;

        /// <summary>
        /// How to.
        /// </summary>
        protected Literal HowToLabel;

        /// <summary>
        /// How to explanation label.
        /// </summary>
        protected Label HowToExplanationLabel;

        /// <summary>
        /// Link to the main page.
        /// </summary>
        protected LinkButton mainPageLink;

        /// <summary>
        /// Page callbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Initialize must run first: it fills the parameters used to build the link below.
            Initialize();

            // This carries language, version and IdSpec version back to the conversion page so its
            // lists start on the same choices. Null parameters are written as empty values.
            mainPageLink.PostBackUrl = string.Format(CultureInfo.InvariantCulture, "{0}?{1}={2}&{3}={4}&{5}={6}", IdSpecConversion.PageName, "language", cultureParameter, "version", ecodialVersionParameter, ParameterIdSpecVersion, idSpecVersionParameter);
        }

        /// <summary>
        /// Set label texts.
        /// </summary>
        protected override void SetLabels()
        {
            this.Page.Title = Resources.IDSpecDataMigrationWeb.WebPagesPageTitle;
            this.IdSpecConversionLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesIDSpecConversionLabel;
            this.DataConversionRequestLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesDataConversionRequestLabel;

            this.HowToLabel.Text = Resources.IDSpecDataMigrationWeb.IdSpecConversionRequestedPageHowToLabel;
            this.HowToExplanationLabel.Text = Resources.IDSpecDataMigrationWeb.IdSpecConversionRequestedPageHowToExplanationLabel;
            this.mainPageLink.Text = Resources.IDSpecDataMigrationWeb.IdSpecConversionRequestedPageAnotherRequestLabel;
        }
    }
}
