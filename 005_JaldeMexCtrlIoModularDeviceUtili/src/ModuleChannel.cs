using System;
using System.Collections.Generic;
using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities
{
    /// <summary>
    /// A channel is a byte range of Offset to Offset + Size - 1, so Offset 4 and Size 2 cover bytes
    /// 4 and 5. Name and Size are checked once here and never change after construction.
    /// </summary>
    public class ModuleChannel : IModuleChannel
    {
        private readonly List<IModuleChannelConfiguration> _configurations;

        /// <summary>
        /// Offset defaults to 0 and is not checked, so two channels can overlap or share a start
        /// byte.
        /// </summary>
        public ModuleChannel(long identifier, ChannelKind type, SignalType channelType, string name, uint size, uint offset = 0)
        {
            // Null, empty and whitespace-only names are all rejected with the same exception.
            if (string.IsNullOrWhiteSpace(name))
            {
                throw new ArgumentException(@"Invalid channel name.", "name");
            }

            // A zero-byte channel would cover no process data, so Size must be at least 1.
            if (size == 0)
            {
                throw new ArgumentOutOfRangeException("size", size, @"The size of a channel must be greater than 0.");
            }

            Kind = type;
            Identifier = identifier;
            SignalType = channelType;
            Name = name;
            Offset = offset;
            Size = size;
            // Every channel starts with no configurations, so Configurations is empty, never null.
            _configurations = new List<IModuleChannelConfiguration>();
        }

        #region Implementation of IModuleChannel

        /// <summary>
        /// Called to add a channel configuration.
        /// </summary>
        /// <param name="configuration">Configuration to add.</param>
        public virtual void AddConfiguration(IModuleChannelConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Duplicates are not checked, so adding the same instance twice stores it twice.
            _configurations.Add(configuration);
        }

        /// <summary>
        /// Called to remove a channel configuration.
        /// </summary>
        /// <param name="configuration">Configuration to remove.</param>
        public virtual bool RemoveConfiguration(IModuleChannelConfiguration configuration)
        {
            if (configuration == null)
            {
                throw new ArgumentNullException("configuration");
            }

            // Only the first matching entry is removed, and the result is false when nothing
            // matched.
            return _configurations.Remove(configuration);
        }

        /// <summary>
        /// Identifier of the channel.
        /// </summary>
        public long Identifier { get; private set; }

        /// <summary>
        /// Kind (Input/Status/Output) of the channel.
        /// </summary>
        public ChannelKind Kind { get; private set; }

        /// <summary>
        /// Type of data in channel (analog/digital).
        /// </summary>
        public SignalType SignalType { get; private set; }

        /// <summary>
        /// Name of the channel.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Byte-offset of the channel.
        /// </summary>
        public uint Offset { get; private set; }

        /// <summary>
        /// Length of channel in bytes.
        /// </summary>
        public uint Size { get; private set; }

        /// <summary>
        /// Configurations for the channel.
        /// </summary>
        public IEnumerable<IModuleChannelConfiguration> Configurations { get { return _configurations; } }
        #endregion
    }
}
