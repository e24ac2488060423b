namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    using System;
    using System.Globalization;
    using System.Security.Cryptography;

    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec.Resources;
    using JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools;

    /// <summary>
    /// Class used to manage data about already downloaded files and to be able to download them in case user wants to re-download
    /// them within 72 hours.
    /// </summary>
    public class IdSpecDataDownloadAccountManager : DataDownloadAccountManager {

        /// <summary>
        /// Initializes a new instance of the <see cref="IdSpecDataDownloadAccountManager"/> class.
        /// </summary>
        public IdSpecDataDownloadAccountManager() : base(Properties.Settings.Default.DownloadAccountsManagementPath) {
        }

        /// <summary>
        /// Gets the server address to be used for emails SMTP.
        /// </summary>
        protected override string SmtpServerAddress {
            // The SMTP settings here all come from application settings; the base class uses them
            // to send the result email.
            get {
                return Properties.Settings.Default.SmtpServerAddress;
            }
        }

        /// <summary>
        /// Gets the port of email server to be used for emails SMTP.
        /// </summary>
        protected override int SmtpServerPort {
            get {
                return Properties.Settings.Default.SmtpServerPort;
            }
        }

        /// <summary>
        /// Gets the server email address to be used for emails SMTP.
        /// </summary>
        protected override string SenderEmailAddress {
            get {
                return Properties.Settings.Default.SenderEmailAddress;
            }
        }

        /// <summary>
        /// Gets the user email title resource.
        /// </summary>
        protected override string UserEmailTitleResource {
            get {
                // Title and content come from resources, so they follow the culture set on the
                // resource class, not the thread culture alone.
                return IdSpecDataMigrationProcessing.UserEmailTitle;
            }
        }

        /// <summary>
        /// Gets the user email content resource.
        /// </summary>
        protected override string UserEmailContentResource {
            get {
                return IdSpecDataMigrationProcessing.UserEmailContent;
            }
        }

        /// <summary>
        /// Gets the download web page language parameter.
        /// </summary>
        protected override string DownloadWebpageLanguageParameter {
            get {
                return Properties.Settings.Default.DownloadWebPageLanguageParameter;
            }
        }

        /// <summary>
        /// Gets the download web page address.
        /// </summary>
        protected override string DownloadWebpageAddress {
            get {
                return Properties.Settings.Default.DownloadWebPageAddress;
            }
        }

        /// <summary>
        /// Gets the actual culture info (can be managed from Ecodial GUI).
        /// </summary>
        protected override CultureInfo CurrentResourcesCultureInfo {
            get {
                // This returns the culture set on the resource class; it is null until someone
                // assigns it, in which case resource lookups use the current UI culture.
                return IdSpecDataMigrationProcessing.Culture;
            }
        }

        /// <summary>
        /// Gets the file conversion information error number information resource.
        /// </summary>
        protected override string FileConversionInfoErrorNumberInfoResource {
            get {
                return IdSpecDataMigrationProcessing.FileConversionInfoErrorNumberInfo;
            }
        }

        /// <summary>
        /// Gets the detailed file names error information resource.
        /// </summary>
        protected override string DetailedFileNamesErrorInfoResource {
            get {
                return IdSpecDataMigrationProcessing.DetailedFileNamesErrorInfo;
            }
        }

        /// <summary>
        /// Gets the file conversion information warning number information resource.
        /// </summary>
        protected override string FileConversionInfoWarningNumberInfoResource {
            get {
                return IdSpecDataMigrationProcessing.FileConversionInfoWarningNumberInfo;
            }
        }

        /// <summary>
        /// Gets the detailed file names warning information resource.
        /// </summary>
        protected override string DetailedFileNamesWarningInfoResource {
            get {
                return IdSpecDataMigrationProcessing.DetailedFileNamesWarningInfo;
            }
        }

        /// <summary>
        /// Gets the file conversion information OK resource.
        /// </summary>
        protected override string FileConversionInfoOkNumberInfoResource {
            get {
                return IdSpecDataMigrationProcessing.FileConversionInfoOkNumberInfo;
            }
        }

        /// <summary>
        /// Returns the url of the file identified by its downloadPath.
        /// </summary>
        /// <param name="downloadPath">The download path.</param>
        /// <returns>The full URI.</returns>
        protected override Uri GetDownloadUrlFromDownloadPath(string downloadPath) {
            // URL building is delegated so that links in emails match those built elsewhere for
            // IdSpec downloads.
            return IdSpecGlobalProcessing.GetDownloadUrlFromDownloadPath(downloadPath);
        }
    }
}
