using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces
{
    /// <summary>
    /// One typed slice of a module's process data, plus its optional configurations.
    /// </summary>
    public interface IModuleChannel
    {
        /// <summary>
        /// Called to add a channel configuration.
        /// </summary>
        /// <param name="configuration">Configuration to add.</param>
        void AddConfiguration(IModuleChannelConfiguration configuration);

        /// <summary>
        /// Called to remove a channel configuration.
        /// </summary>
        /// <param name="configuration">Configuration to remove.</param>
        bool RemoveConfiguration(IModuleChannelConfiguration configuration);

        /// <summary>
        /// Kind (Input/Status/Output) of the channel.
        /// </summary>
        ChannelKind Kind { get; }

        /// <summary>
        /// Type of data in channel (analog/digital).
        /// </summary>
        SignalType SignalType { get; }

        /// <summary>
        /// Unique identifier of the channel.
        /// </summary>
        long Identifier { get; }

        /// <summary>
        /// Name of the channel.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Byte-offset of the channel from the start of the process data.
        /// </summary>
        uint Offset { get; }

        /// <summary>
        /// Byte-Size of channel.
        /// </summary>
        uint Size { get; }

        /// <summary>
        /// Any configurations for the channel.
        /// </summary>
        IEnumerable<IModuleChannelConfiguration> Configurations { get; }
    }
}
