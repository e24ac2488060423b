using System;
using System.Drawing;
using System.IO;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary>
    /// The part's pictures: the blank image and icon shown when a device's own cannot be loaded.
    /// </summary>
    internal static class Resources
    {
        internal static Image MissingImage
        {
            get { return Load("MissingImage.png", stream => new Bitmap(stream)); }
        }

        internal static Icon MissingIcon
        {
            get { return Load("MissingIcon.ico", stream => new Icon(stream)); }
        }

        private static T Load<T>(string name, Func<Stream, T> create) where T : class
        {
            // The stream stays open: a Bitmap reads from it for its whole lifetime.
            Stream stream = typeof(Resources).Assembly.GetManifestResourceStream("JaldeMex.CtrlIo.CommonDeviceUtilities.Resources." + name);
            try
            {
                return create(stream);
            }
            catch (Exception ex) when (ex is TypeInitializationException || ex is PlatformNotSupportedException || ex is DllNotFoundException)
            {
                // No GDI+ on this machine: there is no picture, and DeviceReference still loads.
                return null;
            }
        }
    }
}
