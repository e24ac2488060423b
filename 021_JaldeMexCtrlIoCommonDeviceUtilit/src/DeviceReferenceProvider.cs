/*
 * Parses a device descriptor XML file into a DeviceReference holding type, ID, version and a set
 * of localized strings. Create loads the document and locates the required Device,
 * DeviceIdentification and DeviceInfo elements. AssertNode fails on any missing element. Create
 * then calls ExtractStringsFromNode once per info field to fill one shared collection. A field may
 * name per-language String or File entries elsewhere in the document, carry inline text, or both.
 * Any failure is rethrown as one InvalidOperationException naming the file.
 */
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml;
using System.Xml;
using System.Drawing;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
    public class DeviceReferenceProvider : IDeviceReferenceProvider
    {
        private static DeviceReferenceProvider __instance;

        /// <summary></summary>
        public static DeviceReferenceProvider Instance
        {
            get
            {
                // Created on the first read and reused afterwards; the provider keeps no per-file
                // state between Create calls.
                if (__instance == null)
                {
                    __instance = new DeviceReferenceProvider();
                }
                return __instance;
            }
        }

        /// <summary>
        /// Private so that Instance is the only way to obtain a provider.
        /// </summary>
        private DeviceReferenceProvider()
        {
        }

        #region Private helpers
        /// <summary></summary>
        private static void AssertNode(XmlNode node, string nodeDescription)
        {
            // Turns a missing required node into an exception that describes it; Create then wraps
            // that exception with the file path.
            if (node == null)
            {
                throw new InvalidOperationException("Unable to find an XML node in a device descriptor file : " + nodeDescription + ".");
            }
        }

        /// <summary></summary>
        private static string FixCultureName(string name)
        {
            // Receives the value of a lang attribute, so an empty or blank lang ends parsing of
            // the whole file.
            if (String.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentNullException("name");
            }

            // Maps en-EN in any letter case to en-US before it reaches GetCultureInfo; every other
            // name passes through unchanged.
            if (name.ToLower() == "en-en")
            {
                return "en-US";
            }
            else
            {
                return name;
            }
        }

        /// <summary></summary>
        /// <remarks>Does not extract file content.</remarks>
        private void ExtractStringsFromNode(XmlNamespaceManager xmlNamespaceManager, XmlNode parentNode, string nodeName, string stringKey, ILocalizedStringCollection localizedStrings)
        {
            // The node is looked up by name, so a field absent from DeviceInfo is a valid case and
            // leaves its key unset.
            if (parentNode == null)
            {
                throw new ArgumentNullException("parentNode");
            }
            if (String.IsNullOrWhiteSpace(nodeName))
            {
                throw new ArgumentException("Invalid node name.", "nodeName");
            }
            if (String.IsNullOrWhiteSpace(stringKey))
            {
                throw new ArgumentException("Invalid string key.", "stringKey");
            }

            // Find the node using the specific name.
            XmlNode RefNode = parentNode.SelectSingleNode("sss:" + nodeName, xmlNamespaceManager);

            // Check for null.
            if (RefNode == null)
            {
                // Not quite a problem. Valid case.
                return;
            }

            // Reference is contained in the name attribute.
            XmlNode nameAttribute = RefNode.SelectSingleNode("@name");
            // The name attribute holds a namespace:identifier pair that points at language
            // entries; the literal local:dummy means no reference, and the lookup is skipped.
            if (nameAttribute != null && nameAttribute.Value != "local:dummy")
            {
                // Extract namespace and identifier.
                string[] namespaceAndIdentifier = nameAttribute.Value.Split(':');
                // Exactly one colon is required: a:b splits into a and b, while a value with no
                // colon or with two colons aborts parsing.
                if (namespaceAndIdentifier.Length != 2)
                {
                    throw new InvalidOperationException("Unable to parse the namespace in reference " + nameAttribute.Value + ".");
                }
                string theNamespace = namespaceAndIdentifier[0];
                string identifier = namespaceAndIdentifier[1];

                // Find the corresponding language node, which also contain the reference to the string (or the file).
                var descriptionNodes = RefNode.OwnerDocument.SelectNodes("sss:DeviceDescription/*[@namespace='" + theNamespace + "']", xmlNamespaceManager);
                // Set once any entry has been stored for this field. Further DeviceDescription
                // children with the same namespace attribute are then ignored.
                bool foundAValidLanguage = false;
                foreach (var descriptionNode in descriptionNodes.OfType<XmlNode>())
                {
                    // Find a language node with a reference to the name string.
                    var langNodes = descriptionNode.SelectNodes("sss:Language/*[@identifier='" + identifier + "']", xmlNamespaceManager);
                    foreach (var langNode in langNodes.OfType<XmlNode>())
                    {
                        // Get the cutlrure informations.
                        var cultureAttribute = langNode.ParentNode.SelectSingleNode("@lang");
                        // The culture comes from the parent Language element, so each matching
                        // entry is stored under that element's lang.
                        AssertNode(cultureAttribute, "Attribute lang in Element <Language>");
                        string cultureName = FixCultureName(cultureAttribute.Value);
                        // GetCultureInfo throws for a name it does not recognize, and that failure
                        // aborts the whole file.
                        var culture = CultureInfo.GetCultureInfo(cultureName);

                        // String entries store their text. File entries store only the LocalFile
                        // path, which DeviceReference later resolves against the descriptor
                        // directory. Any other element kind is an error.
                        if (langNode.Name == "String")
                        {
                            // Get the string and store it.
                            localizedStrings.AddOrReplace(culture, stringKey, langNode.InnerText);
                        }
                        else if (langNode.Name == "File")
                        {
                            // Get the file path.
                            var localFileNode = langNode.SelectSingleNode("sss:LocalFile", xmlNamespaceManager);
                            // A File entry without LocalFile is an error rather than being
                            // skipped.
                            AssertNode(localFileNode, "Element <LocalFile>");

                            // Store the path to the file.
                            localizedStrings.AddOrReplace(culture, stringKey, localFileNode.InnerText);
                        }
                        else
                        {
                            throw new InvalidOperationException("Unexpected string node <" + langNode.Name + ".");
                        }

                        foundAValidLanguage = true;
                    }

                    // Deal with multi namespaces.
                    if (foundAValidLanguage)
                    {
                        // After this search, non-blank inline text of the field element is also
                        // stored without a culture, whether or not a referenced entry matched.
                        break;
                    }
                }
            }

            // If the node value is not empty, it is an actual string.
            if (!String.IsNullOrWhiteSpace(RefNode.InnerText))
            {
                // Store the string, no need for specific language.
                localizedStrings.AddOrReplace(stringKey, RefNode.InnerText);
            }
        }
        #endregion Private helpers

        #region IDeviceReferenceProvider implementation
        /// <summary></summary>
        /// <returns></returns>
        public IDeviceReference Create(string deviceDescriptorFilePath)
        {
            // This check is outside the try, so a blank path throws ArgumentException directly
            // instead of being wrapped.
            if (String.IsNullOrWhiteSpace(deviceDescriptorFilePath))
            {
                throw new ArgumentException("Invalid file path.", "deviceDescriptorFilePath");
            }

            // Everything inside the try is wrapped, including file-not-found, malformed XML,
            // missing nodes and DeviceReference's own argument checks.
            try
            {
                // Open the document and parse it.
                var xmlDocument = new XmlDocumentSecure();
                xmlDocument.Load(deviceDescriptorFilePath);

                var xmlNamespaceManager = new XmlNamespaceManager(xmlDocument.NameTable);
                // All element lookups use the sss prefix bound to the descriptor schema namespace;
                // elements in any other namespace are not found.
                xmlNamespaceManager.AddNamespace("sss", "http://www.3s-software.com/schemas/DeviceDescription-1.0.xsd");

                // Collection to keep strings parsed in the descriptor file.
                var localizedStrings = new LocalizedStringCollection();

                // The document root must be DeviceDescription with a Device child; otherwise
                // AssertNode stops parsing.
                var deviceNode = xmlDocument.SelectSingleNode("sss:DeviceDescription/sss:Device", xmlNamespaceManager);
                AssertNode(deviceNode, "Element <Device>");

                var deviceIdNode = deviceNode.SelectSingleNode("sss:DeviceIdentification", xmlNamespaceManager);
                AssertNode(deviceIdNode, "Element <DeviceIdentification>");

                var typeAttribute = deviceIdNode.SelectSingleNode("sss:Type", xmlNamespaceManager);
                AssertNode(typeAttribute, "Element <Type>");
                int type = 0;
                // Type must be a decimal Int32: 4096 parses, while 0x1000 or an empty element
                // fails.
                if (!Int32.TryParse(typeAttribute.InnerText, out type))
                {
                    throw new InvalidOperationException("Unexpected value in a <Type> node.");
                }

                // Id and Version are taken as raw inner text. Blank values are rejected by the
                // DeviceReference constructor, inside this try.
                var idAttribute = deviceIdNode.SelectSingleNode("sss:Id", xmlNamespaceManager);
                AssertNode(idAttribute, "Element <Id>");

                var versionAttribute = deviceIdNode.SelectSingleNode("sss:Version", xmlNamespaceManager);
                AssertNode(versionAttribute, "Element <Version>");

                var deviceInfoNode = deviceNode.SelectSingleNode("sss:DeviceInfo", xmlNamespaceManager);
                // DeviceInfo is required even though each field inside it is optional.
                AssertNode(deviceInfoNode, "Element <DeviceInfo>");

                // Extract all required required localized strings from the device descriptor.
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Name", DeviceReference.DeviceNameStringKey, localizedStrings);
                // Each call adds its key only if the element and its text or entries exist. Absent
                // keys make DeviceReference return an empty string.
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Description", DeviceReference.DeviceDescriptionStringKey, localizedStrings);
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Vendor", DeviceReference.DeviceVendorStringKey, localizedStrings);
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "OrderNumber", DeviceReference.DeviceOrderNumberStringKey, localizedStrings);
                // Icon and Image store relative file paths, not file content. DeviceReference
                // loads them on first access and falls back to built-in assets when they are
                // missing.
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Icon", DeviceReference.DeviceIconFilePathStringKey, localizedStrings);
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Image", DeviceReference.DeviceImageFilePathStringKey, localizedStrings);
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Category", DeviceReference.DeviceCategoryStringKey, localizedStrings);
                ExtractStringsFromNode(xmlNamespaceManager, deviceInfoNode, "Family", DeviceReference.DeviceFamilyStringKey, localizedStrings);

                // Create the device reference.
                // NOTA: Use the descriptor file's path to get files location, this allow to "move" references folder.
                var directoryPath = Path.GetDirectoryName(deviceDescriptorFilePath);
                // The directory is passed rather than the file, so relative icon and image paths
                // resolve beside the descriptor. A bare file name gives an empty directory, which
                // the DeviceReference constructor rejects.
                return new DeviceReference(directoryPath, type, idAttribute.InnerText, versionAttribute.InnerText, localizedStrings);
            }
            catch (Exception ex)
            {
                // Package exception.
                throw new InvalidOperationException("Unable to parse the device descriptor file " + deviceDescriptorFilePath + ".", ex);
            }
        }
        #endregion IDeviceReferenceProvider implementation
    }
}
