using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonUtility.Cryptography;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService;

namespace JaldeMex.Automation.SoMachineBasic.XintuFileHelperProgram
{
    /// <summary>
    /// Handles catalog accessing
    /// </summary>
    public static class CatalogueService
    {
        #region Attributes

        /// <summary>
        /// The dot is unescaped and the pattern is unanchored, so it matches anywhere in a full
        /// path; group 1 captures the word characters before ".bin" and is compared
        /// case-sensitively afterwards.
        /// </summary>
        private const string AuthorizationRegex = @"authorizations_(\w+).bin";
        private const string AuthorizationFileTemplate = "authorizations_{0}.bin";

        private const string M221Extension = "M221";
        private const string XintuExtension = "Xintu";

        //xml tags
        private const string XmlAuthorizationEnabled = "enabled";
        private const string XmlAuthorizationEnabledAllowed = "1";

        private static ReadOnlyCollection<string> AuthorizationsFilesPath { get; set; }
        #endregion

        #region Methodes
        public static bool? IsXintuAllowed()
        {
            // The file list is rebuilt on every call, so files added to or removed from the common
            // folder are seen by the next check.
            UpdateAuthorizationsFilesAvailability();

            string authorizationFilePath = FindAuthorizationFile(FamilyType.Xintu);

            if (!string.IsNullOrEmpty(authorizationFilePath))
            {
                XDocument authorizationDocument = EncryptionHelper.LoadXmlFromCryptedFile(authorizationFilePath);
                if (authorizationDocument.Root != null)
                {
                    foreach (XElement versionRoot in authorizationDocument.Root.Elements())
                    {
                        XElement versionEnabledElement = versionRoot.Element(XmlAuthorizationEnabled);
                        if (versionEnabledElement != null)
                        {
                            // Only the first child element with an "enabled" element decides the
                            // result; later version elements are never read. Any value other than
                            // exactly "1" gives false.
                            return versionEnabledElement.Value.Equals(XmlAuthorizationEnabledAllowed);
                        }
                    }
                }
            }

            // Null means no authorization could be read (no file, no root, or no "enabled"
            // element), which differs from an explicit false.
            return null;
        }

        private static string FindAuthorizationFile(FamilyType familyType)
        {
            // Returns the first matching path in enumeration order; if several files map to the
            // same family, which one wins depends on the folder listing.
            foreach (string authorizationFilePath in AuthorizationsFilesPath)
            {
                Match match = Regex.Match(authorizationFilePath, AuthorizationRegex, RegexOptions.IgnoreCase);
                if (match.Success)
                {
                    Group authorizationExtension = match.Groups[1];
                    if (AuthorizationFileExtensionToFamilyTypeConverter(authorizationExtension.Value) == familyType)
                    {
                        return authorizationFilePath;
                    }
                }
            }

            return null;
        }

        private static FamilyType AuthorizationFileExtensionToFamilyTypeConverter(string authorizationFileExtension)
        {
            // Comparison is case-sensitive even though the regex ignores case, so
            // "authorizations_xintu.bin" is found but maps to Unknown.
            if (authorizationFileExtension.Equals(XintuExtension))
            {
                return FamilyType.Xintu;
            }
            if (authorizationFileExtension.Equals(M221Extension))
            {
                return FamilyType.M221;
            }

            return FamilyType.Unknown;
        }

        private static void UpdateAuthorizationsFilesAvailability()
        {
            List<string> authorizationsFilesPath = new List<string>();

            string commonFolderPath = ApplicationPathHelper.GetCommonPath();

            // An empty or null common path yields an empty list rather than an exception.
            if (!string.IsNullOrEmpty(commonFolderPath))
            {
                foreach (string filePath in Directory.EnumerateFiles(commonFolderPath))
                {
                    Match match = Regex.Match(filePath, AuthorizationRegex, RegexOptions.IgnoreCase);
                    if (match.Success)
                    {
                        authorizationsFilesPath.Add(filePath);
                    }
                }
            }

            AuthorizationsFilesPath = authorizationsFilesPath.AsReadOnly();
        }

        #endregion
    }
}
