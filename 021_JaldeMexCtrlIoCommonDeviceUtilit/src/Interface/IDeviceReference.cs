using System.Drawing;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// Disposable, since Image and Icon are IDisposable GDI objects. Equatable, so references can
    /// be compared by value.
    /// </summary>
    public interface IDeviceReference: System.IDisposable, System.IEquatable<IDeviceReference>
    {
        /// <summary>
        /// Gets the common device reference type.
        /// </summary>
        int Type { get; }

        /// <summary>
        /// Gets the identifier of the manufacturer specific device.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the identifier of the version of the device descriptor.
        /// </summary>
        string Version { get; }

        /// <summary>
        /// Gets the display name of the device.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets a short description about the device.
        /// </summary>
        string Description { get; }

        /// <summary>
        /// Gets the name of the vendor.
        /// </summary>
        string Vendor { get; }

        /// <summary>
        /// Gets the order number of the device.
        /// </summary>
        string OrderNumber { get; }

        /// <summary>
        /// Gets the device category.
        /// </summary>
        string Category { get; }

        /// <summary>
        /// Gets the device family.
        /// </summary>
        string Family { get; }
      
        /// <summary>
        /// Gets the device image.
        /// </summary>
        Image Image { get; }

        /// <summary>
        /// Gets the device icon.
        /// </summary>
        Icon Icon { get; }

        /// <summary>
        /// Gets a collection of localized literals which belongs to the device.
        /// </summary>
        ILocalizedStringCollection Strings { get; }
    }
}
