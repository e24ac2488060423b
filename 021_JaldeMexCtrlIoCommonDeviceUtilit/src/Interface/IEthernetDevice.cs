using System;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// A device that also carries a text type, separate from Reference.Type.
    /// </summary>
    public interface IEthernetDevice : ICommonDevice
    {
        /// <summary>
        /// Free text, not the integer Reference.Type.
        /// </summary>
        string Type { get; set; }
    }
}
