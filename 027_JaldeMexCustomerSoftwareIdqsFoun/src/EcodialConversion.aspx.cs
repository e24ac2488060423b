/*
 * Collects an email, country, zip code, a version and language choice and an uploaded file, then
 * asks the conversion web service to convert that file. Each load creates the service client and
 * rebuilds the version lookup; Page_Unload closes the client. On submit, ConversionRequest starts
 * a new request identifier, which clears any leftover temporary files. CheckFormValidity then runs
 * the field checks and UploadAndCheckFileValidity. That method saves the upload under a
 * per-request folder and fills zippedFile, either by zipping a .hil file or by accepting a zip
 * that holds one folder or one .hil file. The bytes go to the service, temporary data is deleted,
 * and the browser is redirected to the confirmation page.
 */
namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices
{
	// ---------------------------------------------------------------------
	#region using directives

	// Standard Microsoft Framework
	using System;
	using System.Collections.Generic;
	using System.Configuration;
	using System.Data.SqlClient;
	using System.Data;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Net.Mail;
	using System.Web;
	using System.Web.Configuration;
	using System.Web.UI;
	using System.Web.UI.HtmlControls;
	using System.Web.UI.WebControls;
	using Ionic.Zip;
	using JaldeMex.CustomerSoftware.EcodialDataMigrationConversionService;
	using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Properties;
	using JaldeMex.CustomerSoftware.IdqsFoundations.CSConnectedServices.Resources;

	#endregion

	/// <see cref="System.Web.UI.Page"/>
	public class EcodialConversion : JQueryPage
	{
		/// <summary>
		/// The name of the page.
		/// </summary>
		public const string PageName = "EcodialConversion.aspx";
	#region Members

		/// <summary>
		/// Set by StoreUploadedFile and removed by CleanTemporaryFiles; the folder also holds any
		/// generated zip and the extraction folder.
		/// </summary>
		private FileInfo temporaryFile;
		private DirectoryInfo temporaryFolder;
		private Guid requestIdentifier;
		/// <summary>
		/// Bytes sent to the service; stays null until UploadAndCheckFileValidity accepts the file.
		/// </summary>
		private byte[] zippedFile;
		private EcodialDataMigrationServiceClient serviceClient;
		/// <summary>
		/// Maps each list text, such as "V - French (France)", to its (version, culture) pair so
		/// ConversionRequest can turn the posted selection back into service parameters.
		/// </summary>
		private Dictionary<string, KeyValuePair<string, string>> ecodialVersions;
		/// <summary>
		/// Stays null when REMOTE_ADDR is absent, which makes ConversionRequest call the service
		/// variant that takes no IP address.
		/// </summary>
		private string clientIPAddress;
		private string cultureParameter;
		private string ecodialVersionParameter;

	#endregion
	#region Fields

		/// <summary>
		/// The page form.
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
		/// The 'How to' group explanation labels.
		/// </summary>
		protected Literal HowToExplanationLabel1, HowToExplanationLabel2, HowToExplanationLabel3;

		/// <summary>
		/// The 'email' label.
		/// </summary>
		protected Label EmailLabel;

		/// <summary>
		/// The email input.
		/// </summary>
		protected TextBox emailInput;

		/// <summary>
		/// The 'country' label.
		/// </summary>
		protected Label CountryLabel;

		/// <summary>
		/// The country input.
		/// </summary>
		protected TextBox countryInput;

		/// <summary>
		/// The 'zipCode' label.
		/// </summary>
		protected Label ZipCodeLabel;

		/// <summary>
		/// The ZipCode input.
		/// </summary>
		protected TextBox zipCodeInput;

		/// <summary>
		/// The Ecodial version.
		/// </summary>
		protected Label Ecodial4VersionLabel;

		/// <summary>
		/// The Ecodial versions list.
		/// </summary>
		protected DropDownList versionList;

		/// <summary>
		/// The Ecodial 3 file label.
		/// </summary>
		protected Label Ecodial3FileLabel;

		/// <summary>
		/// The Ecodial upload control.
		/// </summary>
		protected FileUpload ecodialUpload;

		/// <summary>
		/// The confirmation checkbox.
		/// </summary>
		protected CheckBox confirmationCheckBox;

		/// <summary>
		/// The registration button.
		/// </summary>
		protected Button registration;

		/// <summary>
		/// The 'Requested fields' label.
		/// </summary>
		protected Label RequestedFieldsLabel;

		// For debugging purpose
		/// <summary>
		/// The debug label.
		/// </summary>
		protected Label debugLabel;
	#endregion
		/// <see cref="System.Web.UI.Control.Load"/>
		public EcodialConversion()
		{
			this.Load += new System.EventHandler(this.Page_Load);
			this.Unload += new System.EventHandler(this.Page_Unload);
		}

		/// <see cref="System.Web.UI.Control.Load"/>
		protected void Page_Load(object sender, EventArgs e)
		{
			// The client is built from the named endpoint configuration on every request and
			// released in Page_Unload.
			this.serviceClient = new EcodialDataMigrationServiceClient("EcodialDataMigrationServiceSoap");
			if (this.Request.ServerVariables.AllKeys.Contains("REMOTE_ADDR"))
			{
				this.clientIPAddress = this.Request.ServerVariables["REMOTE_ADDR"].ToString();
			}
			// Culture elements run first because InitializeComboItems reads cultureParameter to
			// pick the default list entry.
			this.InitializeCultureElements();
			// Runs on postbacks too, since ConversionRequest needs the rebuilt ecodialVersions
			// dictionary.
			this.InitializeComboItems();
		}

		/// <see cref="System.Web.UI.Control.Unload"/>
		private void Page_Unload(object sender, EventArgs e)
		{
			if (this.serviceClient != null)
			{
				try
				{
					// Close can throw on a faulted channel; Abort then tears the channel down
					// without the graceful shutdown.
					this.serviceClient.Close();
				}
				catch (Exception)
				{
					this.serviceClient.Abort();
				}
				// Cleared so a repeated Unload does nothing.
				this.serviceClient = null;
			}
		}

		private void InitializeCultureElements()
		{
			this.cultureParameter = this.Request.QueryString["language"];
			SetCulture(this.cultureParameter);
			this.SetLabels();
		}

		private void SetLabels()
		{
			this.Page.Title = EcodialDataMigrationWeb.WebPagesPageTitle;
			this.EcodialConversionLabel.Text = EcodialDataMigrationWeb.WebPagesEcodialConversionLabel;
			this.DataConversionRequestLabel.Text = EcodialDataMigrationWeb.WebPagesDataConversionRequestLabel;
			this.HowToLabel.Text = EcodialDataMigrationWeb.EcodialConversionPageHowToLabel;
			this.HowToExplanationLabel1.Text = EcodialDataMigrationWeb.EcodialConversionPageHowToExplanationLabel1;
			this.HowToExplanationLabel2.Text = EcodialDataMigrationWeb.EcodialConversionPageHowToExplanationLabel2;
			this.HowToExplanationLabel3.Text = EcodialDataMigrationWeb.EcodialConversionPageHowToExplanationLabel3;
			this.EmailLabel.Text = EcodialDataMigrationWeb.EcodialConversionPageEmailLabel;
			this.CountryLabel.Text = EcodialDataMigrationWeb.EcodialConversionPageCountryLabel;
			this.ZipCodeLabel.Text = EcodialDataMigrationWeb.EcodialConversionPageZipCodeLabel;
			this.Ecodial4VersionLabel.Text = EcodialDataMigrationWeb.EcodialConversionPageEcodial4VersionLabel;
			this.Ecodial3FileLabel.Text = EcodialDataMigrationWeb.EcodialConversionPageEcodial3FileLabel;
			this.RequestedFieldsLabel.Text = EcodialDataMigrationWeb.WebPagesRequestedFieldsLabel;
			this.confirmationCheckBox.Text = EcodialDataMigrationWeb.EcodialConversionPageAnonymousUseLabel;
			this.registration.Text = EcodialDataMigrationWeb.WebPagesSubmitLabel;
		}

		/// <summary>
		/// Conversion request.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected void ConversionRequest(object sender, EventArgs e)
		{
			// A fresh GUID always differs from the stored one, so the property setter deletes any
			// temporary data before this request's folder is made.
			this.CurrentRequestIdentifier = Guid.NewGuid();
			if (this.CheckFormValidity())
			{
				// Launch webservice
				this.ecodialVersionParameter = this.ecodialVersions[this.versionList.SelectedValue].Key;
				// The culture from the selected entry replaces the query string value, so the
				// service call and the redirect use the language picked in the list.
				this.cultureParameter = this.ecodialVersions[this.versionList.SelectedValue].Value;
				this.Log("Version : " + this.ecodialVersionParameter, true);
				this.Log("Culture : " + this.cultureParameter, true);
				this.Log("IP : " + this.clientIPAddress, true);
				try
				{
					if (false == string.IsNullOrEmpty(this.clientIPAddress))
					{
						this.serviceClient.ConvertEcodialDataFromIPAddress(this.emailInput.Text, this.zipCodeInput.Text, this.countryInput.Text, this.ecodialVersionParameter, this.cultureParameter, this.zippedFile, this.clientIPAddress);
					}
					else
					{
						this.serviceClient.ConvertEcodialData(this.emailInput.Text, this.zipCodeInput.Text, this.countryInput.Text, this.ecodialVersionParameter, this.cultureParameter, this.zippedFile);
					}
				}
				finally
				{
					// Temporary files go even if the service call throws; the exception then
					// propagates and the redirect below is skipped.
					this.CleanTemporaryFiles();
				}

				this.Log("Request launched", true);
				// The confirmation page receives language and version so its link can reopen this
				// page preselected, e.g. language=fr-FR gives
				// "EcodialConversionRequested.aspx?language=fr-FR&version=...".
				this.Response.Redirect(string.Format(CultureInfo.InvariantCulture, "EcodialConversionRequested.aspx?{0}={1}&{2}={3}", "language", this.cultureParameter, "version", this.ecodialVersionParameter));
			}
			else
			{
				// Delete temporary content
				this.CleanTemporaryFiles();
				// Shows the message chosen by CheckFormValidity, which holds the first failed
				// check.
				this.ShowErrorMessage();
				this.Log("Request NOT launched", true);
			}
		}

		/// <summary>
		/// Each check ANDs into ret, and a message is written only while errorMessage is still
		/// empty, so only the first failure is reported. For example, an empty email plus an
		/// unchecked box yields only the required-fields error. The upload is touched only after
		/// all field checks pass.
		/// </summary>
		private bool CheckFormValidity()
		{
			var ret = true;
			// Reset so bytes from an earlier attempt are never sent.
			this.zippedFile = null;
			this.errorMessage = string.Empty;
			ret &= this.CheckRequiredFields();
			if (true == string.IsNullOrEmpty(this.errorMessage) && false == ret)
			{
				this.errorMessage = EcodialDataMigrationWeb.RequiredFieldsNotFilledError;
			}

			this.Log("Validity after mandatory fields check: " + ret.ToString(), true);
			ret &= this.confirmationCheckBox.Checked;
			if (true == string.IsNullOrEmpty(this.errorMessage) && false == ret)
			{
				this.errorMessage = EcodialDataMigrationWeb.ConfirmationNotCheckedError;
			}

			this.Log("Validity after confirmation check: " + ret.ToString(), true);
			ret &= IsValidMail(this.emailInput.Text);
			if (true == string.IsNullOrEmpty(this.errorMessage) && false == ret)
			{
				this.errorMessage = EcodialDataMigrationWeb.IncorrectEmailFormatError;
			}

			this.Log("Validity after email validity check: " + ret.ToString(), true);
			// An invalid form writes nothing to disk, because storing the upload happens only
			// here.
			if (ret)
			{
				ret = this.UploadAndCheckFileValidity();
			}
			return ret;
		}

		private bool UploadAndCheckFileValidity()
		{
			this.StoreUploadedFile();
			// A null temporaryFile means SaveAs left no file on disk, which is reported as an
			// upload error.
			bool ret = (null != this.temporaryFile);
			if (true == string.IsNullOrEmpty(this.errorMessage) && false == ret)
			{
				this.errorMessage = EcodialDataMigrationWeb.UploadError;
			}

			this.Log("Validity after file storage check: " + ret.ToString(), true);
			if (ret)
			{
				// The comparison ignores case, so "PLAN.HIL" also takes this branch.
				if (0 == string.Compare(temporaryFile.Extension, ".hil", StringComparison.OrdinalIgnoreCase))
				{
					this.Log("Hil file case", true);
					// If file uploaded is a .hil file, zip it, then process it
					using (ZipFile zipFile = new ZipFile())
					{
						// The zip is named after the request GUID inside the request folder, so
						// concurrent requests never share a path.
						string zippedFilePath = System.IO.Path.Combine(temporaryFolder.FullName, this.CurrentRequestIdentifier.ToString(null, CultureInfo.InvariantCulture) + ".zip");
						// An empty directory path places the .hil file at the archive root.
						zipFile.AddFile(temporaryFile.FullName, string.Empty);
						zipFile.Save(zippedFilePath);
						using (FileStream zipFileStream = new FileStream(zippedFilePath, FileMode.Open))
						{
							this.zippedFile = new byte[zipFileStream.Length];
							zipFileStream.Read(this.zippedFile, 0, (int)zipFileStream.Length);
							zipFileStream.Close();
						}

						// Only the bytes are kept; the original upload and its folder stay until
						// CleanTemporaryFiles.
						File.Delete(zippedFilePath);
					}

					this.Log("zippedFile property set", true);
				}
				else
				{
					this.Log("Zip file case", true);
					// Else, validate the zip file; check its content
					ret = ZipFile.IsZipFile(temporaryFile.FullName);
					if (true == string.IsNullOrEmpty(this.errorMessage) && false == ret)
					{
						this.errorMessage = EcodialDataMigrationWeb.ArchiveValidityError;
					}

					this.Log("Validity after archive check: " + ret.ToString(), true);
					if (ret)
					{
						// Extracting inside the request folder means CleanTemporaryFiles also
						// removes this content if anything fails.
						DirectoryInfo unzippedFolder = Directory.CreateDirectory(System.IO.Path.Combine(this.temporaryFolder.FullName, "archive_content"));
						bool entriesInsideFolder;
						try
						{
							using (var zippedTemporaryFolder = new ZipFile(this.temporaryFile.FullName))
							{
								entriesInsideFolder = AreEntriesInsideFolder(zippedTemporaryFolder, unzippedFolder);
								// Content larger than the site takes in one upload (httpRuntime's
								// maxRequestLength, in KB) is not extracted, so a small archive cannot
								// fill the disk; the empty folder then fails the content rule below.
								HttpRuntimeSection runtime = (HttpRuntimeSection)ConfigurationManager.GetSection("system.web/httpRuntime");
								// A null section means no size cap. With maxRequestLength 4096 KB
								// the cap is 4096 * 1024 = 4,194,304 uncompressed bytes in total;
								// the long multiply avoids int overflow.
								if (entriesInsideFolder && (runtime == null || zippedTemporaryFolder.Entries.Sum(entry => entry.UncompressedSize) <= runtime.MaxRequestLength * 1024L))
								{
									zippedTemporaryFolder.ExtractAll(unzippedFolder.FullName);
								}
							}
						}
						catch
						{
							// Temporary data is deleted before the exception is rethrown to the
							// caller.
							this.CleanTemporaryFiles();
							throw;
						}

						this.Log("Zip file case : archive content extracted", true);
						// Accepted shapes are exactly one folder and no files, or exactly one file
						// with a .hil extension and no folders. An archive holding plan.hil and
						// readme.txt fails, as does any archive rejected by the path check, which
						// was never extracted.
						ret = entriesInsideFolder && (((1 == unzippedFolder.GetDirectories().Count()) && (0 == unzippedFolder.GetFiles().Count()))
							|| ((0 == unzippedFolder.GetDirectories().Count()) && (1 == unzippedFolder.GetFiles().Count()) && (1 == unzippedFolder.GetFiles().Where(e => 0 == string.Compare(e.Extension, ".hil", StringComparison.OrdinalIgnoreCase)).Count())));
						this.Log("Validity after archive content check: " + ret.ToString(), true);
						if (true == string.IsNullOrEmpty(this.errorMessage) && false == ret)
						{
							this.errorMessage = EcodialDataMigrationWeb.ArchiveContentError;
						}

						// The extracted copy is removed whatever the outcome; it served only for
						// the shape check.
						unzippedFolder.Delete(true);
						if (ret)
						{
							// For an archive, the original upload bytes are sent unchanged, not
							// the extracted content.
							this.zippedFile = this.ecodialUpload.FileBytes;
							this.Log("zippedFile property set", true);
						}
					}
				}
			}
			return ret;
		}

		private static bool AreEntriesInsideFolder(ZipFile zipFile, DirectoryInfo folder)
		{
			// The base path is forced to end with exactly one separator, so a sibling such as
			// "archive_content2" cannot pass the prefix test for "archive_content".
			string basePath = System.IO.Path.GetFullPath(folder.FullName).TrimEnd(System.IO.Path.DirectorySeparatorChar, System.IO.Path.AltDirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
			foreach (ZipEntry entry in zipFile)
			{
				// GetFullPath resolves ".." segments, so an entry named "../x.hil" lands outside
				// basePath and makes the method return false.
				string targetPath = System.IO.Path.GetFullPath(System.IO.Path.Combine(basePath, entry.FileName));
				if (!targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// All five inputs must be present; the &amp;&amp; chain stops at the first missing one.
		/// </summary>
		private bool CheckRequiredFields()
		{
			return ((!string.IsNullOrEmpty(this.emailInput.Text)) &&
				(!string.IsNullOrEmpty(this.countryInput.Text)) &&
				(!string.IsNullOrEmpty(this.zipCodeInput.Text)) &&
				(!string.IsNullOrEmpty(this.versionList.SelectedValue)) &&
				(this.ecodialUpload.HasFile));
		}

		private void StoreUploadedFile()
		{
			// Do the upload in a sub directory named with the request identifier to avoid file storage collision
			this.temporaryFolder = Directory.CreateDirectory(System.IO.Path.Combine(Settings.Default.TemporaryUploadFolder, this.CurrentRequestIdentifier.ToString(null, CultureInfo.InvariantCulture)));
			// The client's file name is kept so the extension test in UploadAndCheckFileValidity
			// sees it.
			string temporaryFilePath = System.IO.Path.Combine(this.temporaryFolder.FullName, this.ecodialUpload.FileName);
			this.ecodialUpload.PostedFile.SaveAs(temporaryFilePath);
			// When the file is absent, temporaryFile keeps its null value and the caller reports
			// an upload error.
			if (File.Exists(temporaryFilePath))
			{
				this.temporaryFile = new FileInfo(temporaryFilePath);
			}
		}

		/// <summary>
		/// Fields are nulled after deletion, so repeated calls only reset zippedFile; the folder
		/// delete is recursive.
		/// </summary>
		private void CleanTemporaryFiles()
		{
			if (null != this.temporaryFile)
			{
				this.temporaryFile.Delete();
				this.temporaryFile = null;
			}

			if (null != this.temporaryFolder)
			{
				this.temporaryFolder.Delete(true);
				this.temporaryFolder = null;
			}
			this.zippedFile = null;
		}

		/// <summary>
		/// Assigning a different value clears the previous request's files first; assigning the
		/// same value does nothing.
		/// </summary>
		private Guid CurrentRequestIdentifier
		{
			get { return this.requestIdentifier; }
			set
			{
				if (value != this.requestIdentifier)
				{
					this.CleanTemporaryFiles();
					this.requestIdentifier = value;
				}
			}
		}

		private void Log(string text, bool append)
		{
		}

		/// <summary>
		/// For every managed version the service's languages are sorted by English name, ignoring
		/// case, and shown as "version - language name". A text that already exists is skipped,
		/// since Dictionary.Add would throw on a duplicate key.
		/// </summary>
		private void InitializeComboItems()
		{
			string fileNameMask = "{0} - {1}";
			this.ecodialVersionParameter = this.Request.QueryString["version"];
			this.ecodialVersions = new Dictionary<string, KeyValuePair<string, string>>();
			List<string> ecodialVersionList = new List<string>();
			List<string> ecodial4Versions = this.serviceClient.GetManagedEcodial4Versions().ToList();
			foreach (string ecodial4VersionItem in ecodial4Versions)
			{
				List<string> ecodialCultures = this.serviceClient.GetManagedLanguages(ecodial4VersionItem).OrderBy(e => new CultureInfo(e).EnglishName, StringComparer.OrdinalIgnoreCase).ToList();
				foreach (string ecodialCulture in ecodialCultures)
				{
					string fileName = string.Format(CultureInfo.InvariantCulture, fileNameMask, ecodial4VersionItem, new CultureInfo(ecodialCulture).EnglishName);
					if (false == ecodialVersionList.Contains(fileName))
					{
						this.ecodialVersions.Add(fileName, new KeyValuePair<string, string>(ecodial4VersionItem, ecodialCulture));
						ecodialVersionList.Add(fileName);
					}
				}
			}

			// Items are bound only on the first load; on postback the list keeps its items and
			// selection from view state while the dictionary is rebuilt.
			if (!this.IsPostBack)
			{
				this.versionList.DataSource = ecodialVersionList;
				this.versionList.DataBind();
				try
				{
					// The query string picks the default entry. A missing or unknown language
					// makes CultureInfo throw an ArgumentException subtype, which is caught and
					// leaves the list's first item selected.
					var defaultValue = string.Format(CultureInfo.InvariantCulture, fileNameMask, this.ecodialVersionParameter, new CultureInfo(this.cultureParameter).EnglishName);
					if (ecodialVersionList.Contains(defaultValue))
					{
						// Set only when the version and language pair exists, since an absent
						// value would make SelectedValue throw.
						this.versionList.SelectedValue = defaultValue;
					}
				}
				catch (ArgumentException)
				{
				}
			}
		}
	}
}
