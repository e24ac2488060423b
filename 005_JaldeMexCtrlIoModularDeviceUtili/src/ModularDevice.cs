using JaldeMex.CtrlIo.CommonDeviceUtilities;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities
{
    /// <summary>
    /// Adds nothing of its own to CommonDevice.
    /// </summary>
    public class ModularDevice : CommonDevice
    {
        public ModularDevice(string descriptorFilePath) : base(descriptorFilePath)
        {
        }
    }
}
