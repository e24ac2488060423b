namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Globalization;
    using System.Threading;
    using System.Web.UI;

    /// <summary>
    /// Base of the websites' pages: reads the language and version parameters of the address, sets
    /// the culture of the request from the language, then lets the page set its labels.
    /// </summary>
    public abstract class StandardPageBase : Page
    {
        protected string cultureParameter;

        protected string ecodialVersionParameter;

        /// <summary>
        /// Sets the culture of the current request; an unknown or empty name leaves it as it is.
        /// </summary>
        public static void SetCulture(string culture)
        {
            if (string.IsNullOrEmpty(culture))
            {
                return;
            }

            try
            {
                CultureInfo cultureInfo = CultureInfo.CreateSpecificCulture(culture);
                Thread.CurrentThread.CurrentCulture = cultureInfo;
                Thread.CurrentThread.CurrentUICulture = cultureInfo;
            }
            catch (ArgumentException)
            {
            }
        }

        protected void Initialize()
        {
            this.InitializePageParameters();
            SetCulture(this.cultureParameter);
            this.SetLabels();
        }

        protected virtual void InitializePageParameters()
        {
            this.cultureParameter = this.Request.QueryString["language"];
            this.ecodialVersionParameter = this.Request.QueryString["version"];
        }

        protected virtual void SetLabels()
        {
        }
    }
}
