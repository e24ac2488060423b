/*
 * Models a device as a descriptor reference plus a growing list of interfaces, each of which can
 * hold further devices, so devices and interfaces form a tree. The constructor builds the
 * reference through the shared provider. The device owns that reference and releases it on
 * Dispose. The configuration buffers and custom objects are empty here and virtual, so derived
 * devices can supply real content.
 */
using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System;
using System.Collections.Generic;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
    public class CommonDevice : ICommonDevice2, ICommonDevice, ICustomObjectProvider, IDisposable
    {
        private IDeviceReference _reference;
        private List<ICommonInterface> _interfaces;

        /// <summary></summary>
        /// <param name="descriptorFilePath"></param>
        public CommonDevice(string descriptorFilePath)
        {
            if (String.IsNullOrWhiteSpace(descriptorFilePath))
            {
                throw new ArgumentNullException("descriptorFilePath");
            }

            _interfaces = new List<ICommonInterface>();
            // Create either returns a reference or throws an InvalidOperationException for an
            // unreadable descriptor, so a constructed device always has a reference.
            _reference = DeviceReferenceProvider.Instance.Create(descriptorFilePath);
        }

        /// <summary>Disposes the reference; it has its own finalizer for devices not disposed.</summary>
        public void Dispose()
        {
            // Reference is virtual, so an override may return null; the check keeps Dispose from
            // failing in that case.
            if (null != Reference)
            {
                Reference.Dispose();
            }
            GC.SuppressFinalize(this);
        }

        #region ICommonDevice implementation
        /// <summary></summary>
        public virtual IDeviceReference Reference
        {
            get { return _reference; }
        }

        /// <summary></summary>
        public virtual string Name { get; set; }

        /// <summary></summary>
        public virtual Guid Id { get; set; }

        /// <summary></summary>
        public virtual IEnumerable<ICommonInterface> Interfaces
        {
            // Returns the live list, so interfaces added later also appear through a sequence
            // obtained earlier.
            get { return _interfaces; }
        }

        /// <summary></summary>
        /// <remarks>Alignment size is 1.</remarks>
        public virtual byte[] GetConfigurationBuffer()
        {
            // Delegates with an alignment of 1, so overriding the one-argument form also changes
            // what this overload returns.
            return GetConfigurationBuffer(1);
        }

        /// <summary></summary>
        public virtual byte[] GetConfigurationBuffer(UInt16 alignmentByteCount)
        {
            return new byte[0];
        }
        #endregion ICommonDevice implementation

        #region ICustomObjectProvider implementation
        /// <summary></summary>
        public virtual IEnumerable<object> GetCustomObjects()
        {
            // No custom objects yet.
            return new object[0];
        }
        #endregion ICustomObjectProvider implementation

        #region Other public functions
        /// <summary></summary>
        public virtual void AddInterface(ICommonInterface newInterface)
        {
            if (newInterface == null)
            {
                throw new ArgumentNullException("newInterface");
            }

            // No duplicate check is made, so the same interface added twice is listed twice.
            _interfaces.Add(newInterface);
        }
        #endregion Other public functions
    }
}
