using System.Collections.Generic;
using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces
{
    /// <summary>
    /// Read-only view of a module's channels. Adding and removing channels is not part of this
    /// contract.
    /// </summary>
    public interface IModuleDevice
    {
        /// <summary>
        /// Input, status and output channels are subsets of Channels, split by Kind.
        /// </summary>
        IEnumerable<IModuleChannel> InputChannels { get; }
        IEnumerable<IModuleChannel> StatusChannels { get; }
        IEnumerable<IModuleChannel> OutputChannels { get; }
        IEnumerable<IModuleChannel> Channels { get; }
    }
}
