/*
 * Models a device interface as an identified, named protocol endpoint that holds the child devices
 * attached to it. Together with CommonDevice it forms alternating device and interface levels,
 * which CommonDeviceHelper walks recursively through Devices. The tree must stay acyclic, or that
 * walk never ends.
 */
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System;
using System.Collections.Generic;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
    public class CommonInterface : ICommonInterface, ICustomObjectProvider
    {
        private List<ICommonDevice> _devices;

        /// <summary></summary>
        public CommonInterface()
        {
            _devices = new List<ICommonDevice>();
        }

        #region ICommonInterface implementation
        /// <summary></summary>
        public virtual IEnumerable<ICommonDevice> Devices
        {
            // Exposes the live list; calling AddDevice while enumerating it makes the enumerator
            // throw.
            get { return _devices; }
        }

        /// <summary></summary>
        public virtual Guid Id { get; set; }

        /// <summary></summary>
        public virtual string Name { get; set; }

        /// <summary></summary>
        public virtual CommonProtocol Protocol { get; set; }
        #endregion ICommonInterface implementation

        #region Other public functions
        /// <summary></summary>
        public virtual void AddDevice(ICommonDevice device)
        {
            if (device == null)
            {
                throw new ArgumentNullException("device");
            }

            // Order of addition is kept, and duplicates are not filtered out here.
            _devices.Add(device);
        }
        #endregion Other public functions

        #region ICustomObjectProvider implementation
        /// <summary></summary>
        public virtual IEnumerable<object> GetCustomObjects()
        {
            // No custom objects yet.
            return new object[0];
        }
        #endregion ICustomObjectProvider implementation
    }
}
