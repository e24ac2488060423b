using System;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// Error page.
    /// </summary>
    public class Error : StandardPage
    {
        /// <summary>
        /// Page URL.
        /// </summary>
        public const string PageName = "Error.aspx";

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
            // Initialize must run first: it fills cultureParameter, ecodialVersionParameter and
            // idSpecVersionParameter, which the link below reads.
            Initialize();

            // The link rebuilds the conversion page query so the user returns with the same
            // language and versions preselected. For example,
            // "IDSpecConversion.aspx?language=fr-FR&version=4.2&idversion=3". A missing parameter
            // becomes an empty value, which the conversion page then ignores.
            mainPageLink.PostBackUrl = string.Format(
                CultureInfo.InvariantCulture,
                "{0}?{1}={2}&{3}={4}&{5}={6}",
                IdSpecConversion.PageName,
                "language",
                cultureParameter,
                "version",
                ecodialVersionParameter,
                StandardPage.ParameterIdSpecVersion,
                idSpecVersionParameter);
        }

        /// <summary>
        /// Set label texts.
        /// </summary>
        protected override void SetLabels()
        {

            this.Page.Title = Resources.IDSpecDataMigrationWeb.WebPagesPageTitle;
            this.IdSpecConversionLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesIDSpecConversionLabel;
            this.DataConversionRequestLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesDataConversionRequestLabel;

            this.HowToLabel.Text = Resources.IDSpecDataMigrationWeb.ErrorPageHowToLabel;
            this.HowToExplanationLabel.Text = Resources.IDSpecDataMigrationWeb.ErrorPageHowToExplanationLabel;
            this.mainPageLink.Text = Resources.IDSpecDataMigrationWeb.ErrorPageChangeRequestLabel;
        }
    }
}
