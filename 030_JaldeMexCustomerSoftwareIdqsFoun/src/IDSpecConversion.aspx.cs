using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Globalization;
using System.ServiceModel;
using Ionic.Zip;
using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Properties;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
    /// <summary>
    /// IdSpec conversion page.
    /// </summary>
    public class IdSpecConversion : JQueryPage
    {
        /// <summary>
        /// Page URL.
        /// </summary>
        public const string PageName = "IDSpecConversion.aspx";

        #region Protected fields

        /// <summary>
        /// Form.
        /// </summary>
        protected HtmlForm form1;

        /// <summary>
        /// Idspec conversion.
        /// </summary>
        protected Label IDSpecConversionLabel;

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
        protected Literal HowToExplanationLabel1;

        /// <summary>
        /// How to explanation label.
        /// </summary>
        protected Literal HowToExplanationLabel2;

        /// <summary>
        /// How to explanation label.
        /// </summary>
        protected Literal HowToExplanationLabel3;

        /// <summary>
        /// Email.
        /// </summary>
        protected Label EmailLabel;

        /// <summary>
        /// Email input.
        /// </summary>
        protected TextBox emailInput;

        /// <summary>
        /// IdSpec version.
        /// </summary>
        protected Label IdSpecVersionLabel;

        /// <summary>
        /// IdSpec version list.
        /// </summary>
        protected DropDownList idSpecVersionList;

        /// <summary>
        /// Ecodial 4 version.
        /// </summary>
        protected Label Ecodial4VersionLabel;

        /// <summary>
        /// Ecodial version list.
        /// </summary>
        protected DropDownList ecodialVersionList;

        /// <summary>
        /// IdSpec file.
        /// </summary>
        protected Label IdSpecFileLabel;

        /// <summary>
        /// IdSpec upload button.
        /// </summary>
        protected FileUpload idSpecUpload;

        /// <summary>
        /// Registration button.
        /// </summary>
        protected Button registration;

        /// <summary>
        /// Requested fields label.
        /// </summary>
        protected Label RequestedFieldsLabel;

        /// <summary>
        /// Debug.
        /// </summary>
        protected Label debugLabel;
        #endregion

        /// <summary>
        /// Temporary file containing the uploaded IdSpec data.
        /// </summary>
        private FileInfo temporaryFile;

        /// <summary>
        /// Temporary directory containing the uploaded IdSpec file.
        /// </summary>
        private DirectoryInfo temporaryFolder;

        /// <summary>
        /// Request identifier.
        /// </summary>
        private Guid requestIdentifier;

        /// <summary>
        /// Uploaded file.
        /// </summary>
        private byte[] zippedFile;

        /// <summary>
        /// The IdSpec data migration service client.
        /// </summary>
        private IdSpecDataMigrationServiceClient serviceClient;

        /// <summary>
        /// List of available versions.
        /// </summary>
        /// <remarks>The first value is the version, the second one is the corresponding culture name.</remarks>
        private Dictionary<string, KeyValuePair<string, string>> ecodialVersions;

        /// <summary>
        /// List of IdSpec versions.
        /// </summary>
        private Dictionary<string, string> idSpecVersions;

        /// <summary>
        /// Culture.
        /// </summary>
        private string cultureParameter;

        /// <summary>
        /// Ecodial version.
        /// </summary>
        private string ecodialVersionParameter;

        /// <summary>
        /// Page parameter for IdSpec version.
        /// </summary>
        private string idSpecVersionParameter;

        /// <summary>
        /// Constructor.
        /// </summary>
        public IdSpecConversion()
        {
            // Page_Load is wired here, so it runs on every request, postbacks included.
            this.Load += new EventHandler(Page_Load);
            this.Unload += new EventHandler(Page_Unload);
        }

        /// <summary>
        /// Closes the service client at the end of the request.
        /// </summary>
        private void Page_Unload(object sender, EventArgs e)
        {
            if (serviceClient == null)
            {
                return;
            }

            try
            {
                serviceClient.Close();
            }
            catch (CommunicationException)
            {
                serviceClient.Abort();
            }
            catch (TimeoutException)
            {
                serviceClient.Abort();
            }

            serviceClient = null;
        }

        /// <summary>
        /// Page callbacks.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            // The name selects the client endpoint configuration for the conversion service.
            serviceClient = new IdSpecDataMigrationServiceClient("IdSpecDataMigrationServiceSoap");

            InitializeCultureElements();
            // This runs on every request, so the version dictionaries are rebuilt before
            // ConversionRequest reads them on postback.
            InitializeComboItems();
        }

        /// <summary>
        /// Set the page culture.
        /// </summary>
        private void InitializeCultureElements()
        {
            cultureParameter = Request.QueryString["language"];
            SetCulture(cultureParameter);

            SetLabels();
        }

        /// <summary>
        /// Set label texts.
        /// </summary>
        private void SetLabels()
        {
            this.Page.Title = Resources.IDSpecDataMigrationWeb.WebPagesPageTitle;
            this.IDSpecConversionLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesIDSpecConversionLabel;
            this.DataConversionRequestLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesDataConversionRequestLabel;

            this.HowToLabel.Text = Resources.IDSpecDataMigrationWeb.IdSpecConversionPageHowToLabel;
            this.HowToExplanationLabel1.Text = Resources.IDSpecDataMigrationWeb.IdSpecConversionPageHowToExplanationLabel1;
            this.HowToExplanationLabel2.Text = Resources.IDSpecDataMigrationWeb.EcodialConversionPageHowToExplanationLabel2;
            this.HowToExplanationLabel3.Text = Resources.IDSpecDataMigrationWeb.EcodialConversionPageHowToExplanationLabel3;

            this.EmailLabel.Text = Resources.IDSpecDataMigrationWeb.IdSpecConversionPageEmailLabel;
            this.Ecodial4VersionLabel.Text = Resources.IDSpecDataMigrationWeb.EcodialConversionPageEcodial4VersionLabel;
            this.IdSpecVersionLabel.Text = Resources.IDSpecDataMigrationWeb.EcodialConversionPageIdSpecVersionLabel;
            this.IdSpecFileLabel.Text = Resources.IDSpecDataMigrationWeb.EcodialConversionPageIdSpecFileLabel;

            this.RequestedFieldsLabel.Text = Resources.IDSpecDataMigrationWeb.WebPagesRequestedFieldsLabel;
            this.registration.Text = Resources.IDSpecDataMigrationWeb.WebPagesSubmitLabel;
        }

        /// <summary>
        /// Process the data processing request.
        /// </summary>
        protected void ConversionRequest(object sender, EventArgs e)
        {
            // A new identifier goes through the setter, which deletes any temporary files left
            // from an earlier request on this instance.
            CurrentRequestIdentifier = Guid.NewGuid();

            if (CheckFormValidity())
            {

                // Dropdown entries are dictionary keys such as "4.2 - French". The key maps to the
                // (version, culture name) pair sent to the service.
                this.ecodialVersionParameter = ecodialVersions[this.ecodialVersionList.SelectedValue].Key;
                this.cultureParameter = ecodialVersions[this.ecodialVersionList.SelectedValue].Value;
                this.idSpecVersionParameter = idSpecVersions[this.idSpecVersionList.SelectedValue];

                Log("Version : " + this.ecodialVersionParameter, true);
                Log("Culture : " + this.cultureParameter, true);

                try
                {
                    serviceClient.ConvertIdSpecData(this.emailInput.Text, this.ecodialVersionParameter, this.cultureParameter, this.idSpecVersionParameter, zippedFile);
                }
                finally
                {
                    // Cleanup happens before the redirect: Response.Redirect ends the request by
                    // default, so code placed after it would not run.
                    CleanTemporaryFiles();
                }
                Log("Request launched", true);

                // The confirmation page receives the chosen values so its link can reopen this
                // form with them.
                Response.Redirect(string.Format(CultureInfo.InvariantCulture, "IdSpecConversionRequested.aspx?{0}={1}&{2}={3}&{4}={5}", "language", cultureParameter, "version", ecodialVersionParameter, StandardPage.ParameterIdSpecVersion, idSpecVersionParameter));
            }
            else
            {
                CleanTemporaryFiles();
                ShowErrorMessage();

                Log("Request NOT launched", true);
            }
        }

        /// <summary>
        /// Check form validity.
        /// </summary>
        /// <returns>True if the form is valid, else false.</returns>
        private bool CheckFormValidity()
        {
            // Validity
            bool isValid = true;

            // Reset data
            this.zippedFile = null;
            // Only the first failing check sets errorMessage. Each later check tests for an empty
            // message before writing, so the user sees the earliest cause.
            this.errorMessage = string.Empty;

            // Required fields
            isValid &= CheckRequiredFields();

            // isValid is cumulative through &=, so once a check fails every later step sees false.
            if (string.IsNullOrEmpty(errorMessage) && !isValid)
            {
                errorMessage = Resources.IDSpecDataMigrationWeb.RequiredFieldsNotFilledError;
            }

            Log("Validity after mandatory fields check: " + isValid.ToString(), true);

            // Email
            isValid &= IsValidMail(this.emailInput.Text);
            if (string.IsNullOrEmpty(errorMessage) && !isValid)
            {
                errorMessage = Resources.IDSpecDataMigrationWeb.IncorrectEmailFormatError;
            }

            Log("Validity after email validity check: " + isValid.ToString(), true);

            // Uploaded file
            if (isValid)
            {
                // The file is stored and inspected only when the fields are valid, so no upload
                // touches the disk for a rejected form.
                isValid = UploadAndCheckFileValidity();
            }

            return isValid;
        }

        /// <summary>
        /// Check uploaded file.
        /// </summary>
        /// <returns>True if the uploaded file contains valid data, else false.</returns>
        private bool UploadAndCheckFileValidity()
        {
            // This writes the upload under a per-request folder. temporaryFile stays null if the
            // saved file is not found.
            StoreUploadedFile();
            bool isValid = (this.temporaryFile != null);

            if (string.IsNullOrEmpty(errorMessage) && !isValid)
            {
                errorMessage = Resources.IDSpecDataMigrationWeb.UploadError;
            }

            Log("Validity after file storage check: " + isValid.ToString(), true);

            if (isValid)
            {
                // The service always receives an archive: an ids file is zipped, a zip archive is sent as uploaded
                if (string.Compare(this.temporaryFile.Extension, ".ids", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    // Ids file
                    Log("Ids file case", true);

                    using (ZipFile zipFile = new ZipFile())
                    {
                        // The archive is named after the request identifier inside the request
                        // folder, so concurrent requests never share a name.
                        string tempFileName = Path.Combine(this.temporaryFolder.FullName, this.CurrentRequestIdentifier.ToString(null, CultureInfo.InvariantCulture) + ".zip");
                        // The empty directory name places the file at the archive root, without
                        // its server path.
                        zipFile.AddFile(this.temporaryFile.FullName, string.Empty);
                        zipFile.Save(tempFileName);

                        using (FileStream fileStream = new FileStream(tempFileName, FileMode.Open))
                        {
                            this.zippedFile = new byte[fileStream.Length];
                            // The cast limits the read to files under 2 GB.
                            fileStream.Read(this.zippedFile, 0, (int)fileStream.Length);
                            fileStream.Close();
                        }

                        // Cleanup
                        File.Delete(tempFileName);
                    }

                    Log("zippedFile property set", true);
                }
                else
                {
                    // Zip file
                    Log("Zip file case", true);

                    // This checks the archive structure only. Content is checked after extraction.
                    isValid = ZipFile.IsZipFile(this.temporaryFile.FullName);

                    if (string.IsNullOrEmpty(errorMessage) && !isValid)
                    {
                        errorMessage = Resources.IDSpecDataMigrationWeb.ArchiveValidityError;
                    }

                    Log("Validity after archive check: " + isValid.ToString(), true);

                    if (isValid)
                    {
                        // Extraction goes into a subfolder, so its content is not mixed with the
                        // uploaded file itself.
                        DirectoryInfo extractionDirectory = Directory.CreateDirectory(Path.Combine(this.temporaryFolder.FullName, "archive_content"));

                        bool entriesInside;

                        using (Ionic.Zip.ZipFile zip = new Ionic.Zip.ZipFile(temporaryFile.FullName))
                        {
                            // Every entry name is checked before anything is extracted; one entry
                            // resolving outside the folder rejects the archive. An archive with no
                            // entries passes this test but fails the content rule below.
                            entriesInside = zip.Entries.All(entry => IsInsideFolder(extractionDirectory.FullName, entry.FileName));

                            // Content larger than the site takes in one upload (httpRuntime's
                            // maxRequestLength, in KB) is not extracted, so a small archive cannot
                            // fill the disk; the empty folder then fails the content rule below.
                            HttpRuntimeSection runtime = (HttpRuntimeSection)ConfigurationManager.GetSection("system.web/httpRuntime");

                            if (entriesInside && (runtime == null || zip.Entries.Sum(entry => entry.UncompressedSize) <= runtime.MaxRequestLength * 1024L))
                            {
                                try
                                {
                                    zip.ExtractAll(extractionDirectory.FullName);
                                }
                                catch (ZipException)
                                {
                                    // A protected or damaged archive fails the content rule, whose
                                    // error names these cases, and its files are cleaned up as usual.
                                    entriesInside = false;
                                }
                            }
                        }

                        Log("Zip file case : archive content extracted", true);

                        // Two layouts are accepted: exactly one folder and no files, or exactly
                        // one file with a .ids extension and no folders. For example, "a.ids"
                        // alone passes, while "a.ids" plus "readme.txt" fails.
                        isValid = entriesInside &&
                                (
                                // Folder
                                (extractionDirectory.GetDirectories().Count() == 1 && extractionDirectory.GetFiles().Count() == 0) ||
                                // Files
                                ((extractionDirectory.GetDirectories().Count() == 0 && extractionDirectory.GetFiles().Count() == 1 && extractionDirectory.GetFiles().Where(e => string.Compare(e.Extension, ".ids", StringComparison.OrdinalIgnoreCase) == 0).Count() == 1)));

                        Log("Validity after archive content check: " + isValid.ToString(), true);

                        if (string.IsNullOrEmpty(errorMessage) && !isValid)
                        {
                            errorMessage = Resources.IDSpecDataMigrationWeb.ArchiveContentError;
                        }

                        // Cleanup
                        extractionDirectory.Delete(true);

                        // Set property
                        if (isValid)
                        {
                            // The uploaded bytes are sent unchanged, not re-zipped from the
                            // extracted copy.
                            this.zippedFile = this.idSpecUpload.FileBytes;
                            Log("zippedFile property set", true);
                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Check required fields.
        /// </summary>
        /// <returns>True if requirements are fulfilled, else false.</returns>
        private bool CheckRequiredFields()
        {
            // All four inputs are required, including an actual uploaded file; a blank selection
            // fails.
            return !string.IsNullOrEmpty(this.emailInput.Text) && !string.IsNullOrEmpty(this.ecodialVersionList.SelectedValue) && !string.IsNullOrEmpty(this.idSpecVersionList.SelectedValue) && this.idSpecUpload.HasFile;
        }

        /// <summary>
        /// Store the uploaded file in a temporary space.
        /// </summary>
        private void StoreUploadedFile()
        {
            // The folder is named after the request identifier, so each request writes to its own
            // directory under the configured upload root.
            this.temporaryFolder = Directory.CreateDirectory(Path.Combine(Settings.Default.TemporaryUploadFolder, CurrentRequestIdentifier.ToString(null, CultureInfo.InvariantCulture)));
            // GetFileName drops any client-side path, so the file is always saved directly inside
            // the request folder.
            string fileName = Path.Combine(this.temporaryFolder.FullName, Path.GetFileName(this.idSpecUpload.FileName));

            this.idSpecUpload.PostedFile.SaveAs(fileName);

            // temporaryFile is set only when the save produced a file; the caller treats null as
            // an upload failure.
            if (File.Exists(fileName))
            {
                this.temporaryFile = new FileInfo(fileName);
            }
        }

        /// <summary>
        /// Checks that a relative path resolves inside the given folder.
        /// </summary>
        /// <param name="folder">The base folder.</param>
        /// <param name="relativePath">The relative path.</param>
        /// <returns>True if the path stays inside the folder, else false.</returns>
        private static bool IsInsideFolder(string folder, string relativePath)
        {
            // A trailing separator is added so the prefix test cannot match a sibling folder. For
            // example, "C:\tmp\x\" does not prefix "C:\tmp\xy\a.ids".
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            // GetFullPath resolves ".." segments, so "..\b.ids" under "C:\tmp\x\" becomes
            // "C:\tmp\b.ids" and fails the test.
            string fullPath = Path.GetFullPath(Path.Combine(basePath, relativePath));
            return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Clean temporary files.
        /// </summary>
        private void CleanTemporaryFiles()
        {
            // The file is deleted before its folder. Each field is reset to null, so repeated
            // calls do nothing.
            if (this.temporaryFile != null)
            {
                this.temporaryFile.Delete();
                this.temporaryFile = null;
            }

            if (this.temporaryFolder != null)
            {
                this.temporaryFolder.Delete(true);
                this.temporaryFolder = null;
            }

            // The bytes are dropped as well, so no data from a finished request can be sent again.
            this.zippedFile = null;
        }

        /// <summary>
        /// Gets or sets the request identifier.
        /// </summary>
        /// <value>The request identifier.</value>
        private Guid CurrentRequestIdentifier
        {
            get
            {
                return this.requestIdentifier;
            }
            set
            {
                // Assigning the same identifier again leaves the current files in place.
                if (value != this.requestIdentifier)
                {
                    CleanTemporaryFiles();
                    this.requestIdentifier = value;
                }
            }
        }

        /// <summary>
        /// Debug trace hook; writes nothing.
        /// </summary>
        /// <param name="text">The text to be written.</param>
        /// <param name="append">Wether we add this text or if we overwrite the current file.</param>
        private void Log(string text, bool append)
        {
        }

        /// <summary>
        /// Initializes the combo items.
        /// </summary>
        private void InitializeComboItems()
        {
            // Version and culture information from request
            ecodialVersionParameter = Request.QueryString["version"];
            idSpecVersionParameter = Request.QueryString[StandardPage.ParameterIdSpecVersion];

            // Ecodial version list
            this.ecodialVersions = new Dictionary<string, KeyValuePair<string, string>>();
            List<string> ecodialVersionKeys = new List<string>();

            // Id spec version list
            this.idSpecVersions = new Dictionary<string, string>();
            List<string> idSpecVersionKeys = new List<string>();

            // Keys read like "4.2 - French". One product version appears once per supported
            // language.
            const string KeyPattern = "{0} - {1}";

            List<string> execodePVersions = serviceClient.GetManagedEcodial4Versions().ToList();

            foreach (string execodePVersion in execodePVersions)
            {
                // Languages are sorted by English name. Each entry must be a valid culture name,
                // or the CultureInfo constructor throws.
                List<string> supportedCultures = serviceClient.GetManagedLanguages(execodePVersion).OrderBy(e => new CultureInfo(e).EnglishName, StringComparer.OrdinalIgnoreCase).ToList();

                foreach (string supportedCultureName in supportedCultures)
                {
                    string key = string.Format(CultureInfo.InvariantCulture, KeyPattern, execodePVersion, new CultureInfo(supportedCultureName).EnglishName);

                    // If two entries produce the same key, the first one is kept. Dictionary.Add
                    // would throw on the duplicate.
                    if (!ecodialVersionKeys.Contains(key))
                    {
                        ecodialVersions.Add(key, new KeyValuePair<string, string>(execodePVersion, supportedCultureName));
                        ecodialVersionKeys.Add(key);
                    }
                }
            }

            List<string> managedIdSpecVersions = serviceClient.GetManagedIdSpecVersions().ToList();

            foreach (string idSpecVersion in managedIdSpecVersions)
            {
                // The display label is the key, so IdSpec versions sharing a label collapse to the
                // first one.
                string key = serviceClient.GetIdSpecVersionLabel(idSpecVersion);

                if (!idSpecVersionKeys.Contains(key))
                {
                    this.idSpecVersions.Add(key, idSpecVersion);
                    idSpecVersionKeys.Add(key);
                }
            }

            //Fill combo boxes.
            if (!IsPostBack)
            {
                this.ecodialVersionList.DataSource = ecodialVersionKeys;
                this.ecodialVersionList.DataBind();

                this.idSpecVersionList.DataSource = idSpecVersionKeys;
                this.idSpecVersionList.DataBind();

                // The selected starting options
                // Ecodial version list
                try
                {
                    // An absent or unknown language throws an ArgumentException subtype, which is
                    // caught; the list then keeps its default item.
                    string selectedKey = string.Format(CultureInfo.InvariantCulture, KeyPattern, ecodialVersionParameter, new CultureInfo(cultureParameter).EnglishName);

                    if (ecodialVersionKeys.Contains(selectedKey))
                    {
                        this.ecodialVersionList.SelectedValue = selectedKey;
                    }
                }
                catch (ArgumentException)
                {
                }

                // IdSpec version list
                try
                {
                    // A match needs the raw version value from the query. The lookup maps it back
                    // to its display label, compared case-sensitively.
                    if (this.idSpecVersions.ContainsValue(idSpecVersionParameter) && idSpecVersionKeys.Contains(this.idSpecVersions.First(e => string.Compare(e.Value, idSpecVersionParameter, StringComparison.Ordinal) == 0).Key))
                    {
                        this.idSpecVersionList.SelectedValue = this.idSpecVersions.First(e => string.Compare(e.Value, idSpecVersionParameter, StringComparison.Ordinal) == 0).Key;
                    }
                }
                catch (ArgumentException)
                {
                }
            }
        }
    }
}
