namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    using System;
    using System.Globalization;
    using PACE.CSConnectedServices.Tools;
    using Properties;
    using Resources;

    /// <summary>
    /// Supplies the account storage path, mail settings and localized email texts the base download
    /// account manager uses to notify the user.
    /// </summary>
    public class EcodialDataDownloadAccountManager : DataDownloadAccountManager
    {
        public EcodialDataDownloadAccountManager()
            : base(Settings.Default.DownloadAccountsManagementPath)
        {
        }

        /// <summary>
        /// Gets the smtp server address.
        /// </summary>
        /// <value>The smtp server address.</value>
        protected override string SmtpServerAddress
        {
            get { return Settings.Default.SmtpServerAddress; }
        }

        /// <summary>
        /// Gets the smtp server port.
        /// </summary>
        /// <value>The smtp server port.</value>
        protected override int SmtpServerPort
        {
            get { return Settings.Default.SmtpServerPort; }
        }

        /// <summary>
        /// Gets the sender email address.
        /// </summary>
        /// <value>The sender email address.</value>
        protected override string SenderEmailAddress
        {
            get { return Settings.Default.SenderEmailAddress; }
        }

        /// <summary>
        /// Gets the user email title resource.
        /// </summary>
        /// <value>The user email title resource.</value>
        protected override string UserEmailTitleResource
        {
            get { return Resources.HilToXmlUserFriendlyMessages.UserEmailTitle; }
        }

        /// <summary>
        /// Gets the user email content resource.
        /// </summary>
        /// <value>The user email content resource.</value>
        protected override string UserEmailContentResource
        {
            get { return Resources.HilToXmlUserFriendlyMessages.UserEmailContent; }
        }

        /// <summary>
        /// Gets the download web page language parameter.
        /// </summary>
        /// <value>The download web page language parameter.</value>
        protected override string DownloadWebpageLanguageParameter
        {
            get { return Settings.Default.DownloadWebPageLanguageParameter; }
        }

        /// <summary>
        /// Gets the download web page address.
        /// </summary>
        /// <value>The download web page address.</value>
        protected override string DownloadWebpageAddress
        {
            get { return Settings.Default.DownloadWebPageAddress; }
        }

        /// <summary>
        /// Gets the current resources culture info.
        /// </summary>
        protected override CultureInfo CurrentResourcesCultureInfo
        {
            // No processing sets the shared resource culture, so this is null and emails use the
            // current UI culture, which the processing sets to its request's culture.
            get { return HilToXmlUserFriendlyMessages.Culture; }
        }

        /// <summary>
        /// Gets the file conversion info error number info resource.
        /// </summary>
        /// <value>The file conversion info error number info resource.</value>
        protected override string FileConversionInfoErrorNumberInfoResource
        {
            get { return HilToXmlUserFriendlyMessages.FileConversionInfoErrorNumberInfo; }
        }

        /// <summary>
        /// Gets the detailed file names error info resource.
        /// </summary>
        /// <value>The detailed file names error info resource.</value>
        protected override string DetailedFileNamesErrorInfoResource
        {
            get { return HilToXmlUserFriendlyMessages.DetailedFileNamesErrorInfo; }
        }

        /// <summary>
        /// Gets the file conversion info warning number info resource.
        /// </summary>
        /// <value>The file conversion info warning number info resource.</value>
        protected override string FileConversionInfoWarningNumberInfoResource
        {
            get { return HilToXmlUserFriendlyMessages.FileConversionInfoWarningNumberInfo; }
        }

        /// <summary>
        /// Gets the detailed file names warning info resource.
        /// </summary>
        /// <value>The detailed file names warning info resource.</value>
        protected override string DetailedFileNamesWarningInfoResource
        {
            get { return HilToXmlUserFriendlyMessages.DetailedFileNamesWarningInfo; }
        }

        /// <summary>
        /// Gets the file conversion info ok number info resource.
        /// </summary>
        /// <value>The file conversion info ok number info resource.</value>
        protected override string FileConversionInfoOkNumberInfoResource
        {
            get { return HilToXmlUserFriendlyMessages.FileConversionInfoOkNumberInfo; }
        }

        protected override Uri GetDownloadUrlFromDownloadPath(string downloadPath)
        {
            // URLs are built by the same mapping the processing uses, so the link in the email
            // matches where the results were published.
            return EcodialGlobalProcessing.GetDownloadUrlFromDownloadPath(downloadPath);
        }
    }
}
