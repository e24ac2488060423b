using System;
using System.Collections.Generic;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// A device that lists its interfaces and can produce a configuration byte buffer.
    /// </summary>
    public interface ICommonDevice: ICustomObjectProvider 
    {
        /// <summary>
        /// Gets the common device reference.
        /// </summary>
        IDeviceReference Reference { get; }

        Guid Id { get; set; }
        string Name { get; set; }

        /// <summary>
        /// Byte content of the device configuration, in the device's own format.
        /// </summary>
        byte[] GetConfigurationBuffer();

        IEnumerable<ICommonInterface> Interfaces { get; }

        /// <summary>
        /// Adds a network interface to the Interfaces sequence.
        /// </summary>
        void AddInterface(ICommonInterface newInterface);
    }

    public interface ICommonDevice2 : ICommonDevice
    {
        /// <summary>
        /// Same buffer, built with an alignment given as a byte count.
        /// </summary>
        byte[] GetConfigurationBuffer(ushort alignmentByteCount);
    }
}
