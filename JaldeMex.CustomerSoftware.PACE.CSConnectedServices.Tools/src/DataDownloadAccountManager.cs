namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net.Mail;
    using System.Security.Cryptography;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// Download accounts: each published result gets an account (the user's email and a new
    /// password) kept in an XML file for the storage duration; the user receives the password and
    /// the download page address by email, and logs on there to get the file's address.
    /// </summary>
    public abstract class DataDownloadAccountManager
    {
        private static readonly object fileLock = new object();

        private readonly string accountsFilePath;

        protected DataDownloadAccountManager(string accountsFilePath)
        {
            this.accountsFilePath = accountsFilePath;
        }

        protected abstract string SmtpServerAddress { get; }

        protected abstract int SmtpServerPort { get; }

        protected abstract string SenderEmailAddress { get; }

        protected abstract string UserEmailTitleResource { get; }

        protected abstract string UserEmailContentResource { get; }

        protected abstract string DownloadWebpageLanguageParameter { get; }

        protected abstract string DownloadWebpageAddress { get; }

        protected abstract CultureInfo CurrentResourcesCultureInfo { get; }

        protected abstract string FileConversionInfoErrorNumberInfoResource { get; }

        protected abstract string DetailedFileNamesErrorInfoResource { get; }

        protected abstract string FileConversionInfoWarningNumberInfoResource { get; }

        protected abstract string DetailedFileNamesWarningInfoResource { get; }

        protected abstract string FileConversionInfoOkNumberInfoResource { get; }

        protected abstract Uri GetDownloadUrlFromDownloadPath(string downloadPath);

        /// <summary>
        /// Creates the account for a published file, stores it and emails the user.
        /// </summary>
        public void AddAccount(UserEmailData data, Uri fileUri)
        {
            string password = Convert.ToBase64String(RandomNumberGenerator.GetBytes(9)).Replace('+', 'x').Replace('/', 'y');
            int requestNumber;
            lock (fileLock)
            {
                XDocument accounts = this.LoadAccounts();
                accounts.Root.Elements("Account").Where(e => (DateTime)e.Attribute("expiry") < DateTime.Now).Remove();
                requestNumber = accounts.Root.Elements("Account").Select(e => (int)e.Attribute("request")).DefaultIfEmpty(0).Max() + 1;
                accounts.Root.Add(new XElement(
                    "Account",
                    new XAttribute("request", requestNumber),
                    new XAttribute("email", data.Email),
                    new XAttribute("password", Hash(password)),
                    new XAttribute("file", fileUri.ToString()),
                    new XAttribute("expiry", data.ConversionEndDate.AddDays(data.StorageDuration))));
                accounts.Save(this.accountsFilePath);
            }

            this.SendEmail(data, requestNumber, password);
        }

        /// <summary>
        /// Gives the file address of the account with this email and password, or null when there is
        /// none or it has expired.
        /// </summary>
        public string GetFileUriAfterLogOn(string email, string password)
        {
            lock (fileLock)
            {
                XElement account = this.LoadAccounts().Root.Elements("Account").LastOrDefault(
                    e => string.Equals((string)e.Attribute("email"), email, StringComparison.OrdinalIgnoreCase)
                        && (string)e.Attribute("password") == Hash(password ?? string.Empty)
                        && (DateTime)e.Attribute("expiry") >= DateTime.Now);
                return account == null ? null : (string)account.Attribute("file");
            }
        }

        private XDocument LoadAccounts()
        {
            return File.Exists(this.accountsFilePath) ? XDocument.Load(this.accountsFilePath) : new XDocument(new XElement("Accounts"));
        }

        private static string Hash(string password)
        {
            return Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(password)));
        }

        private void SendEmail(UserEmailData data, int requestNumber, string password)
        {
            CultureInfo culture = this.CurrentResourcesCultureInfo ?? CultureInfo.CurrentUICulture;
            StringBuilder body = new StringBuilder();
            string allFiles = string.Join(", ", data.ConvertedFiles.Concat(data.FilesWithWarnings).Concat(data.FilesWithErrors));
            body.AppendLine(string.Format(culture, this.UserEmailContentResource, allFiles));
            body.AppendLine();
            body.AppendLine(string.Format(CultureInfo.InvariantCulture, "{0}?{1}={2}", this.DownloadWebpageAddress, this.DownloadWebpageLanguageParameter, culture.Name));
            body.AppendLine(data.Email);
            body.AppendLine(password);
            body.AppendLine(data.ConversionEndDate.AddDays(data.StorageDuration).ToString(culture));
            body.AppendLine();
            AppendFiles(body, culture, this.FileConversionInfoOkNumberInfoResource, null, data.ConvertedFiles);
            AppendFiles(body, culture, this.FileConversionInfoWarningNumberInfoResource, this.DetailedFileNamesWarningInfoResource, data.FilesWithWarnings);
            AppendFiles(body, culture, this.FileConversionInfoErrorNumberInfoResource, this.DetailedFileNamesErrorInfoResource, data.FilesWithErrors);

            using (MailMessage message = new MailMessage(this.SenderEmailAddress, data.Email, string.Format(culture, this.UserEmailTitleResource, requestNumber), body.ToString()))
            using (SmtpClient client = new SmtpClient(this.SmtpServerAddress, this.SmtpServerPort))
            {
                client.Send(message);
            }
        }

        private static void AppendFiles(StringBuilder body, CultureInfo culture, string numberResource, string detailResource, Collection<string> files)
        {
            if (files.Count == 0)
            {
                return;
            }

            body.AppendLine(string.Format(culture, numberResource, files.Count, string.Join(", ", files)));
            if (detailResource != null)
            {
                body.AppendLine(detailResource);
                foreach (string file in files)
                {
                    body.AppendLine(file);
                }
            }
        }
    }
}
