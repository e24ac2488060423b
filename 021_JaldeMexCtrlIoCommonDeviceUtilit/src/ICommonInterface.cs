using System;
using System.Collections.Generic;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary>
    /// Network protocol of an interface. Undefined is the default value of the enum.
    /// </summary>
    public enum CommonProtocol
    {
        Undefined,
        Ethernet,
        Generic,
        SercosIP,
        EthernetIp,
        ModbusTCP
    }
}

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// A network interface that can hold several devices.
    /// </summary>
    public interface ICommonInterface: ICustomObjectProvider 
    {
        Guid Id { get; set; }
        string Name { get; set; }
        CommonProtocol Protocol { get; set; }

        IEnumerable<ICommonDevice> Devices { get; }

        /// <summary>
        /// Adds a device to the Devices sequence.
        /// </summary>
        void AddDevice(ICommonDevice device);
    }
}
