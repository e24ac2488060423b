using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Reflection;
using JaldeMex.Omega.Modules.AESEncrypteDecrypte;
using Newtonsoft.Json;

namespace JaldeMex.Omega.Configuration
{
	/// <summary>
	/// Configurations file path constants
	/// </summary>
	public class ConfigSettings : IConfigSettings
	{
		string IConfigSettings.GlobalAESKey => GlobalAESKey;
		string IConfigSettings.UserDataFolder => UserDataFolder;
		string IConfigSettings.PreferencesFileName => PreferencesFileName;
		// The ETS6 catalogue import (059) reads the installed version where 058 extracts the catalogue (Standalone6);
		// the static CatalogFolderPath stays the ETS5 configurator's.
		string IConfigSettings.CatalogFolderPath => Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"JaldeMex\eConfigure\Standalone6", "Catalog");
		string IConfigSettings.CatalogVersionFileName => CatalogVersionFileName;
		bool IConfigSettings.IsIntegratorVersion => IsIntegratorVersion;

		/// <summary>
		/// Root Folder
		/// </summary>
		private const string OmegaFolder = @"eConfigure";
		/// <summary>
		/// Third Party devices folder
		/// </summary>
		private const string ThirdPartyDevicesFolder = @"User Devices";
		/// <summary>
		/// extension 
		/// </summary>
		public const string ZipFileExtension = ".zip";
		/// <summary>
		/// Root Folder
		/// </summary>
		public const string JaldeMexFolder = @"JaldeMex";
		/// <summary>
		/// name of the project folder
		/// </summary>
		public const string ProjectsFolder = @"Projects";
		/// <summary>
		/// name of backup files folder
		/// </summary>
		public const string BackupFolder = @"Backup Files";
		/// <summary>
		/// extensino for omega metadata files
		/// </summary>
		public const string MetadataFileExtensionOmd = @".omd";
		/// <summary>
		/// extensino for omega project metadata files
		/// </summary>
		public const string MetadataFileExtensionOpf = @".opf";
		/// <summary>
		/// Country Catalog File
		/// </summary>
		public const string CountryCatalogFileName = @"CountryCatalog.json";
		/// <summary>
		/// Preferences file
		/// </summary>
		public const string PreferencesFileName = @"Preferences.json";
		/// <summary>
		/// Dummy file preferences file
		/// </summary>
		public const string PreferencesUpdateFileName = @"PreferencesUpdate.txt";
		/// <summary>
		/// User Profile File
		/// </summary>
		public const string UserProfileFileName = @"UserProfile.json";
		/// <summary>
		/// Name of the folder inside programdata that contains log files
		/// </summary>
		public const string EconfigureLogFolderName = @"Logs";
		/// <summary>
		/// Name of the logfile eConfigure use
		/// </summary>
		public const string LogFileName = @"eConfigureLogs.txt";

		/// <summary>
		/// how many floor can be in a zone
		/// </summary>
		public const int MaxFloors = 10;

		/// <summary>
		/// Config file containing catalog versions 
		/// </summary>
		public const string CatalogVersionFileName = @"Config.txt";


		// file containing eventlog database config
		public const string TrackingConfigFileName = "tracking_config.sec";

		// relative to executable path
		public const string ConfigFolderName = "Config";
		public static Dictionary<string, string> GetTrackingConnectionDic()
		{
			// The Config folder is resolved next to the executing assembly, not the working
			// directory, so the result does not depend on how the tool was started.
			string cfgFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), ConfigFolderName);
			string cfgFilePath = Path.Combine(cfgFolderPath, TrackingConfigFileName);
			if (!File.Exists(cfgFilePath))
			{
				// A missing file yields null rather than an empty dictionary, so callers must
				// check for null before reading keys.
				return null;
			}
			using (StreamReader sr = new StreamReader(cfgFilePath))
			{
				string jsonEncrypted = sr.ReadToEnd();
				// The using block already disposes the reader; this early Close only releases the
				// file before decryption starts.
				sr.Close();

				// The file holds AES-encrypted JSON; it is decrypted with GlobalAESKey, so the
				// file must have been written with the same key or decryption fails.
				string jsonDecrypted = AESEncrypteDecrypte.DecrypteStringWithPassword(jsonEncrypted, ConfigSettings.GlobalAESKey);
				// The decrypted text must be a flat JSON object of string values, for example
				// {"Server":"db01"}; nested objects or non-string values do not fit
				// Dictionary<string, string>.
				return JsonConvert.DeserializeObject<Dictionary<string, string>>(jsonDecrypted);
			}
		}
		/// <summary>
		/// AES key for saving generic file which doesn't need high security
		/// </summary>
		public static string GlobalAESKey
		{
			get { return "GLOBAL_AES_KEY_PLACEHOLDER"; }
		}
		/// <summary>
		/// AES key for saving encrypted password 
		/// </summary>
		public static string PasswordAESKey
		{
			get { return "PASSWORD_AES_KEY_PLACEHOLDER"; }
		}
		/// <summary>
		/// folder that contains draft catalog and catalog updates.
		/// </summary>
		public static string UserDataFolder
		{
			// Built by concatenation with a trailing backslash, so callers can append a file name
			// directly; the Path.Combine based properties return no trailing separator.
			get { return (Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + @"\" + @"JaldeMex" + @"\" + @"eConfigure" + @"\"); }
		}
		public static string ETSFolder
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), @"KNX", @"ETS5"); }
		}
		public static string ETSLogFileName
		{
			get { return "ETS5.log"; }
		}
		/// <summary>
		/// Applciation Document folder
		/// </summary>
		public static string SoftwareDocumentFolderPath
		{
			get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), JaldeMexFolder, OmegaFolder); }
		}
		/// <summary>
		/// User Devices folder
		/// </summary>
		public static string ThirdPartyDevicesFolderPath
		{
			get
			{
				// Reading this property creates the User Devices folder when it is absent, so a
				// getter call can touch the file system and throw on an access error.
				string thirdPartyDevicesFolderPath = Path.Combine(SoftwareDocumentFolderPath, ThirdPartyDevicesFolder);
				if (!Directory.Exists(thirdPartyDevicesFolderPath))
				{
					Directory.CreateDirectory(thirdPartyDevicesFolderPath);
				}
				return thirdPartyDevicesFolderPath;
			}
		}
		/// <summary>
		/// User Devices folder
		/// </summary>
		public static string ThirdPartyDevicesDraftFolderPath
		{
			get
			{
				// Goes through ThirdPartyDevicesFolderPath first, so the parent folder is created
				// before the Draft User Devices subfolder.
				string thirdPartyDevicesFolderPath = Path.Combine(ThirdPartyDevicesFolderPath, "Draft User Devices");
				if (!Directory.Exists(thirdPartyDevicesFolderPath))
				{
					Directory.CreateDirectory(thirdPartyDevicesFolderPath);
				}
				return thirdPartyDevicesFolderPath;
			}
		}
		/// <summary>
		/// Projects folder
		/// </summary>
		public static string OmegaProjectFolderPath
		{
			get
			{
				var path = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				// A documents folder on a UNC share starts with two backslashes; exactly two are
				// kept before combining. Example: "\\srv\docs" stays "\\srv\docs".
				if (path.StartsWith(@"\\"))
					path = @"\\" + path.TrimStart('\\');
				return Path.Combine(path, JaldeMexFolder, OmegaFolder, ProjectsFolder);
			}
		}
		/// <summary>
		/// contains app programdata + catalog duh
		/// Path.Combine(AppProgDataFolderPath, "Catalog")
		/// </summary>
		public static string CatalogFolderPath
		{
			get
			{
				return Path.Combine(AppProgDataFolderPath, "Catalog");
			}
		}
		public static string DevicesCatalogFolderPath
		{
			get
			{
				return Path.Combine(CatalogFolderPath, "Devices");
			}
		}
		public static string LoadsCatalogFolderPath
		{
			get
			{
				return Path.Combine(CatalogFolderPath, "Loads");
			}
		}
		/// <summary>
		/// care, "Standalone5" specified here
		/// </summary>
		public static string CountryCatalogFolderPath
		{
			// Shares the Config folder name with the executable-relative tracking folder, but this
			// one lives under the common application data Standalone5 folder.
			get { return Path.Combine(AppProgDataFolderPath, ConfigFolderName); }
		}
		/// <summary>
		/// Common prog folder for all version; Standalone5 included
		/// </summary>
		private static string AppProgDataFolderPath
		{
			// Ends with a backslash like UserDataFolder; Path.Combine still adds no second
			// separator when Catalog or Config is appended.
			get { return (Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + @"\" + @"JaldeMex" + @"\" + @"eConfigure" + @"\" + @"Standalone5" + @"\"); }
		}

		public static Version DefaultApplicationVersion
		{
			get
			{
				return new Version(1, 0, 1, 0);
			}
		}

		public static bool IsIntegratorVersion { get; set; }

		public static bool IsIntegratorVersionAndNotDebug
		{
			get
			{
				return true;
			}
		}

		public static bool IsCBusVersion { get; set; }

		/// <summary>
		/// True when either edition flag is set; both flags default to false until assigned at
		/// startup.
		/// </summary>
		public static bool IsCBusOrIntegratorVersion
		{
			get
			{
				return IsCBusVersion || IsIntegratorVersion;
			}
		}

		public static ApplicationMode ApplicationMode { get; private set; }
		/// <summary>
		/// ApplicationMode can only be changed through this method; it starts as Normal, the first
		/// enum value.
		/// </summary>
		public static void SetApplicationMode(ApplicationMode mode)
		{
			ApplicationMode = mode;
		}

		/// <summary>
		/// Only Lite or Expert is returned here; Student never comes from this property.
		/// </summary>
		public static SoftwareProduct SoftwareProduct
		{
			get
			{
				if (IsIntegratorVersion)
				{
					return SoftwareProduct.Expert;
				}
				else
				{
					return SoftwareProduct.Lite;
				}
			}
		}
	}

	public enum ApplicationMode
	{
		Normal,
		Draft
	}

	public enum SoftwareProduct
	{
		Lite,
		Expert,
		Student
	};
}
