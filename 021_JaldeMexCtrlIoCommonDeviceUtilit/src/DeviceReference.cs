using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Xml;
using System.Drawing;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary>Represents the reference to a device.</summary>
    public class DeviceReference : IDeviceReference, IDisposable, IEquatable<IDeviceReference>
    {
        /// <summary>The string ID to use to store the device name.</summary>
        public const string DeviceNameStringKey = "DeviceName";

        /// <summary>The string ID to use to store the device description.</summary>
        public const string DeviceDescriptionStringKey = "DeviceDescription";

        /// <summary>The string ID to use to store the device vendor.</summary>
        public const string DeviceVendorStringKey = "DeviceVendor";

        /// <summary>The string ID to use to store the device order number.</summary>
        public const string DeviceOrderNumberStringKey = "DeviceOrderNumber";

        /// <summary>The string ID to use to store the device icon file path.</summary>
        public const string DeviceIconFilePathStringKey = "DeviceIconFilePath";

        /// <summary>The string ID to use to store the device image file path.</summary>
        public const string DeviceImageFilePathStringKey = "DeviceImageFilePath";

        /// <summary>The string ID to use to store the device category.</summary>
        public const string DeviceCategoryStringKey = "DeviceCategory";

        /// <summary>The string ID to use to store the device family.</summary>
        public const string DeviceFamilyStringKey = "DeviceFamily";

        /// <summary>Path to the directory of the device descriptor file.</summary>
        private readonly string _descriptorDirectoryPath;

        /// <summary>The device image.</summary>
        private Image _image;

        /// <summary>The device icon.</summary>
        private Icon _icon;

        /// <summary>image to use if load fails.</summary>
        public static readonly Image FallbackImage = Resources.MissingImage;

        /// <summary>Icon to use if load fails.</summary>
        public static readonly Icon FallbackIcon = Resources.MissingIcon;

        /// <summary>Initializes a new instance of the DeviceReference class.</summary>
        /// <param name="descriptorDirectoryPath">The path to the descriptor directory.</param>
        /// <param name="deviceType">The device type.</param>
        /// <param name="deviceId">The device ID.</param>
        /// <param name="deviceVersion">The device version.</param>
        /// <param name="localizedStrings">The collections of localized strings to use.</param>
        public DeviceReference(string descriptorDirectoryPath, int deviceType, string deviceId, string deviceVersion, ILocalizedStringCollection localizedStrings)
        {
            // Perform parameters validation.
            if (String.IsNullOrWhiteSpace(descriptorDirectoryPath))
            {
                // Only the directory is stored; icon and image paths read from the strings are
                // resolved against it later.
                throw new ArgumentException("Invalid descriptor directory path.", "descriptorDirectoryPath");
            }
            if (String.IsNullOrWhiteSpace(deviceId))
            {
                throw new ArgumentException("deviceId");
            }
            if (String.IsNullOrWhiteSpace(deviceVersion))
            {
                throw new ArgumentException("deviceVersion");
            }
            if (localizedStrings == null)
            {
                throw new ArgumentNullException("localizedStrings");
            }

            // Save the descriptor file path.
            _descriptorDirectoryPath = descriptorDirectoryPath;

            // Initialize fields.
            Id = deviceId;
            // Type, Id and Version are the only values used by Equals and GetHashCode. The checks
            // above keep Id and Version non-null for hashing.
            Type = deviceType;
            Version = deviceVersion;

            // Create a read only collection.
            Strings = new ReadOnlyLocalizedStringCollection(localizedStrings);
        }

        /// <summary>Destructor.</summary>
        ~DeviceReference()
        {
            // Passes false so that images and icons, which may already be finalized, are not
            // touched from the finalizer.
            Dispose(false);
        }

        /// <summary>Gets the device type.</summary>
        public int Type { get; private set; }

        /// <summary>Gets the device identifier.</summary>
        public string Id { get; private set; }

        /// <summary>Gets the device version.</summary>
        public string Version { get; private set; }

        /// <summary>Gets the device image.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Image Image
        {
            get
            {
                // The image is loaded on first access and cached. A missing key or file caches the
                // fallback, so the file is not looked for again.
                if (_image == null)
                {
                    // Try to extract the image from the image file.
                    string imageFilePath = null;
                    // Icon and image keys hold a file path, not content. The provider stores
                    // either the LocalFile text or the node's inline text.
                    if (Strings.TryGetString(DeviceImageFilePathStringKey, out imageFilePath))
                    {
                        // Path.Combine returns the second path unchanged when it is rooted, so
                        // absolute paths in the descriptor are also accepted.
                        string imageFullPath = Path.Combine(_descriptorDirectoryPath, imageFilePath);
                        if (File.Exists(imageFullPath))
                        {
                            // Image.FromFile keeps the file open until the image is disposed.
                            _image = Image.FromFile(imageFullPath);
                        }
                    }

                    // Default fallback image.
                    if (_image == null)
                    {
                        _image = FallbackImage;
                    }
                }

                return _image;
            }
        }

        /// <summary>Gets the device icon.</summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public Icon Icon
        {
            get
            {
                // Same lazy pattern as Image: the icon is loaded once, and the fallback is cached
                // when the key or file is missing.
                if (_icon == null)
                {
                    // Try to extract the icon from the icon file.
                    string iconFilePath = null;
                    if (Strings.TryGetString(DeviceIconFilePathStringKey, out iconFilePath))
                    {
                        string iconFullPath = Path.Combine(_descriptorDirectoryPath, iconFilePath);
                        if (File.Exists(iconFullPath))
                        {
                            _icon = new Icon(iconFullPath);
                        }
                    }

                    // Default fallback icon.
                    if (_icon == null)
                    {
                        _icon = FallbackIcon;
                    }
                }

                return _icon;
            }
        }

        /// <summary>Gets the strings that are referenced by this instance.</summary>
        public ILocalizedStringCollection Strings { get; private set; }

        /// <summary>Gets the device name.</summary>
        public string Name
        {
            get
            {
                // Try to extract the name.
                string name = null;
                // The name is looked up on every call, not cached. A missing string gives
                // String.Empty, so absent and empty values look alike to callers.
                if (Strings.TryGetString(null, DeviceNameStringKey, out name))
                {
                    return name;
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>Gets the device description.</summary>
        public string Description
        {
            get
            {
                // Try to extract the description.
                string description = null;
                if (Strings.TryGetString(null, DeviceDescriptionStringKey, out description))
                {
                    return description;
                }
                else
                {
                    // Valid case.
                    return String.Empty;
                }
            }
        }

        /// <summary>Gets the device vendor.</summary>
        public string Vendor
        {
            get
            {
                // Try to extract the vendor.
                string vendor = null;
                if (Strings.TryGetString(null, DeviceVendorStringKey, out vendor))
                {
                    return vendor;
                }
                else
                {
                    // Valid case.
                    return String.Empty;
                }
            }
        }

        /// <summary>Gets the device order number.</summary>
        public string OrderNumber
        {
            get
            {
                // Try to extract the order number.
                string orderNumber = null;
                if (Strings.TryGetString(null, DeviceOrderNumberStringKey, out orderNumber))
                {
                    return orderNumber;
                }
                else
                {
                    // Valid case.
                    return String.Empty;
                }
            }
        }

        /// <summary>Gets the device category.</summary>
        public string Category
        {
            get
            {
                // Try to extract the category.
                string category = null;
                if (Strings.TryGetString(null, DeviceCategoryStringKey, out category))
                {
                    return category;
                }
                else
                {
                    // Valid case.
                    return String.Empty;
                }
            }
        }

        /// <summary>Gets the device family.</summary>
        public string Family
        {
            get
            {
                // Try to extract the family.
                string family = null;
                if (Strings.TryGetString(null, DeviceFamilyStringKey, out family))
                {
                    return family;
                }
                else
                {
                    // Valid case.
                    return String.Empty;
                }
            }
        }

        /// <summary>Releases the resources used by this instance.</summary>
		public void Dispose()
        {
            Dispose(true);
            // The finalizer is no longer needed once resources are released here.
            GC.SuppressFinalize(this);
        }

        /// <summary>Releases the resources used by this instance.</summary>
        /// <param name="isDisposing">true if dispose is called.</param>
        protected virtual void Dispose(bool isDisposing)
        {
            // Resources are released only on explicit disposal. The fallback image and icon are
            // static and shared by all instances, so they are never disposed here.
            if (isDisposing)
            {
                // Dispose of the image.
                if (null != _image && _image != FallbackImage)
                {
                    _image.Dispose();
                }

                // Dispose of the icon.
                if (null != _icon && _icon != FallbackIcon)
                {
                    _icon.Dispose();
                }
            }
        }

        /// <summary>Compares this instance with another device reference instance.</summary>
        /// <param name="other">The object to be compared.</param>
        /// <returns>true if objects are the same (including values of members).</returns>
        public bool Equals(IDeviceReference other)
        {
            // Check for null.
            if (other == null)
            {
                return false;
            }

            // If the device type, ID and version are equal, the device references pointed to are also equal.
            if (Type == other.Type && Id == other.Id && Version == other.Version)
            {
                // String comparison with == is ordinal and case-sensitive, so IDs that differ only
                // by case are different references.
                return true;
            }

            // Fall back to reference equality.
            return ReferenceEquals(this, other);
        }

        /// <summary>Compares this instance with another object.</summary>
        /// <param name="obj">An object that represent (or could represent) an instance of DeviceReference.</param>
        /// <returns>true if objects are equal (including values of members).</returns>
        public override bool Equals(object obj)
        {
            var other = obj as IDeviceReference;
            // Any IDeviceReference implementation can compare equal to this one, not only
            // DeviceReference.
            return other != null && Equals(other);
        }

        /// <summary>Computes hash code of this instance.</summary>
        /// <returns>Hash code value.</returns>
        public override int GetHashCode()
        {
            // NOTA: Use of magic numbers according to MSDN C# doc as a simple practice: http://msdn.microsoft.com/en-us/library/system.object.gethashcode.aspx.
            int hashCode = 17;
            // Combines the same three fields as Equals, so equal references hash alike. Arithmetic
            // wraps on overflow under the default unchecked context of C#.
            hashCode = hashCode * 23 + Id.GetHashCode();
            hashCode = hashCode * 23 + Type.GetHashCode();
            hashCode = hashCode * 23 + Version.GetHashCode();
            return hashCode;
        }
    }
}
