using System.Linq;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// Builds device references from device descriptor files.
    /// </summary>
    public interface IDeviceReferenceProvider
    {
        /// <summary>
        /// Creates a new IDeviceReference instance from the device device descriptor file.
        /// </summary>
        /// <param name="deviceDescriptorFilePath"></param>
        /// <returns></returns>
        IDeviceReference Create(string deviceDescriptorFilePath);

    }

}
