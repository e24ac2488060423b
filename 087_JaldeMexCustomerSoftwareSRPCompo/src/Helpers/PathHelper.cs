/*
 * Builds file paths under the current user's local application data folder, creating missing
 * directories on the way, and resolves relative paths against the entry assembly's folder. The
 * three application-data methods each rebuild the same chain: a fixed vendor folder, then a
 * per-application subfolder named by the "Application.Name" app setting. The two temp variants
 * fall back to a fixed folder name when that setting is missing, add a Temp subfolder, and clean
 * the relative path before combining. No state is shared between calls, so the methods can be
 * called in any order with no setup.
 */
using System;
using System.Reflection;
using System.Globalization;
using System.Text.RegularExpressions;
using System.IO;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers 
{
	public static class PathHelper
	{
		//Refer to : http://msdn.microsoft.com/en-us/library/bb756960.aspx
		public static string GetPathInApplicationData(string relativePath)
		{
			string commonApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex");
			if (!Directory.Exists(commonApplicationDataDirectory))
			{
				Directory.CreateDirectory(commonApplicationDataDirectory);
			}

			// No fallback here: if the setting is missing, the null name makes Path.Combine throw
			// ArgumentNullException.
			var applicationName = System.Configuration.ConfigurationManager.AppSettings.Get("Application.Name");
			string applicationDataDirectory = Path.Combine(commonApplicationDataDirectory, applicationName);
			if (!Directory.Exists(applicationDataDirectory))
			{
				Directory.CreateDirectory(applicationDataDirectory);
			}

			// The relative path is not cleaned here, so it may name subfolders, and those are not
			// created.
			return Path.Combine(applicationDataDirectory, relativePath);
		}

		public static string GetTempPathInApplicationData(string relativePath)
		{
			string commonApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex");
			if (!Directory.Exists(commonApplicationDataDirectory))
			{
				Directory.CreateDirectory(commonApplicationDataDirectory);
			}

			String ecoDialDirectory;
			// The fallback is used when either the settings collection or the key itself is null.
			if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings.Get("Application.Name") != null)
			{
				ecoDialDirectory = Path.Combine(commonApplicationDataDirectory, System.Configuration.ConfigurationManager.AppSettings.Get("Application.Name"));
			}
			else
			{
				ecoDialDirectory = Path.Combine(commonApplicationDataDirectory, "EcoStruxure Power Design - Ecodial");
			}

			if (!Directory.Exists(ecoDialDirectory))
			{
				Directory.CreateDirectory(ecoDialDirectory);
			}

			var temporaryDirectory = Path.Combine(ecoDialDirectory, "Temp");
			if (!Directory.Exists(temporaryDirectory))
			{
				Directory.CreateDirectory(temporaryDirectory);
			}

			string invalidFilePathChars = new String(Path.GetInvalidFileNameChars()) + new String(Path.GetInvalidPathChars());
			var regex = new Regex(String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}]", Regex.Escape(invalidFilePathChars)));
			// Path separators count as invalid file name characters, so the result is one file
			// name directly inside Temp. For example, "a/b:c.txt" becomes "a.b.c.txt" on Windows.
			relativePath = regex.Replace(relativePath, ".");

			return Path.Combine(temporaryDirectory, relativePath);

		}

		/// <summary>
		/// Same as GetTempPathInApplicationData, plus a second pass that reduces the name to
		/// letters, digits and spaces.
		/// </summary>
		public static string GetTempReportPathInApplicationData(string relativePath)
		{
		    string commonApplicationDataDirectory = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex");
		    if (!Directory.Exists(commonApplicationDataDirectory))
		    {
		        Directory.CreateDirectory(commonApplicationDataDirectory);
		    }

		    String ecoDialDirectory;
		    if (System.Configuration.ConfigurationManager.AppSettings != null && System.Configuration.ConfigurationManager.AppSettings.Get("Application.Name") != null)
            {
		        ecoDialDirectory = Path.Combine(commonApplicationDataDirectory, System.Configuration.ConfigurationManager.AppSettings.Get("Application.Name"));
            }
            else
            {
                ecoDialDirectory = Path.Combine(commonApplicationDataDirectory, "EcoStruxure Power Design - Ecodial");
            }

		    if (!Directory.Exists(ecoDialDirectory))
		    {
		        Directory.CreateDirectory(ecoDialDirectory);
		    }

		    var temporaryDirectory = Path.Combine(ecoDialDirectory, "Temp");
		    if (!Directory.Exists(temporaryDirectory))
		    {
		        Directory.CreateDirectory(temporaryDirectory);
		    }

		    string invalidFilePathChars = new String(Path.GetInvalidFileNameChars()) + new String(Path.GetInvalidPathChars());
		    var regex = new Regex(String.Format(System.Globalization.CultureInfo.InvariantCulture, "[{0}]", Regex.Escape(invalidFilePathChars)));
		    relativePath = regex.Replace(relativePath, ".");

            // Removes all special characters for name of the report
		    relativePath = System.Text.RegularExpressions.Regex.Replace(relativePath, "[^a-zA-Z0-9]+", " ");

		    // Dots are collapsed too, so "Q1/Report.pdf" becomes "Q1 Report pdf", with no
		    // extension left.
		    return Path.Combine(temporaryDirectory, relativePath);
		}

		public static String GetAbsoluteLocation(String path)
		{
			// Rooted paths are returned unchanged. So are relative paths when there is no entry
			// assembly or its Location is empty.
			if(!Path.IsPathRooted(path) && Assembly.GetEntryAssembly() != null && !String.IsNullOrEmpty(Assembly.GetEntryAssembly().Location))
			{
				return Path.Combine(Path.GetDirectoryName(Assembly.GetEntryAssembly().Location), path);
			}
			return path;
		}
	}
}
