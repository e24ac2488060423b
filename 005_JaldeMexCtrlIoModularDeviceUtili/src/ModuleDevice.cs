using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CtrlIo.CommonDeviceUtilities;
using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities
{
    /// <summary>
    /// Holds the channels of one module in the order they were added.
    /// </summary>
    public class ModuleDevice : CommonDevice, IModuleDevice
    {
        private readonly List<IModuleChannel> _channels;

        public ModuleDevice(string descriptorFilePath) : base(descriptorFilePath)
        {
            _channels = new List<IModuleChannel>();
        }

        #region Implementation of IModuleDevice

        public void AddChannel(IModuleChannel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            // The same channel instance can be added more than once, and offsets are not checked
            // against other channels.
            _channels.Add(channel);
        }

        public bool RemoveChannel(IModuleChannel channel)
        {
            if (channel == null)
            {
                throw new ArgumentNullException("channel");
            }

            return _channels.Remove(channel);
        }

        public IEnumerable<IModuleChannel> InputChannels
        {
            // Each call filters anew, so the result reflects channels added or removed later.
            // Channels of kind Specific show up only in Channels.
            get { return _channels.Where(channel => channel.Kind == ChannelKind.Input); }
        }

        public IEnumerable<IModuleChannel> StatusChannels
        {
            get { return _channels.Where(channel => channel.Kind == ChannelKind.Status); }
        }
        
        public IEnumerable<IModuleChannel> OutputChannels
        {
            get { return _channels.Where(channel => channel.Kind == ChannelKind.Output); }
        }

        /// <summary>
        /// Returns all I/O channels belonging to module device.
        /// </summary>
        public IEnumerable<IModuleChannel> Channels
        {
            // This hands out the live list, so a caller that casts it back can change the device's
            // channels.
            get { return _channels; }
        }
        #endregion
    }
}
