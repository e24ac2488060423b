using System;
using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities
{
    /// <summary>
    /// Describes what an output does when communication fails: either fixed bytes or not.
    /// </summary>
    public class ModuleOutputFallbackConfiguration : IModuleOutputFallbackConfiguration
    {
        private readonly bool _isFixedValue;
        private byte[] _fixedValueBytes;
        
        public ModuleOutputFallbackConfiguration(bool isFixed, byte[] fixedValueBytes)
        {
            if (!isFixed)
            {
                // A non-fixed fallback still gets one zero byte, so FixedValueBytes is never null,
                // and any bytes passed in are ignored.
                _fixedValueBytes = new byte[] {0x00};
            }
            else
            {
                // An empty array counts as missing too, although the exception type says null.
                if (fixedValueBytes == null || fixedValueBytes.Length == 0)
                {
                    throw new ArgumentNullException("fixedValueBytes");
                }

                // The caller's array is stored as it is, so later changes by the caller show up
                // here.
                _fixedValueBytes = fixedValueBytes;
            }

            _isFixedValue = isFixed;
        }

        #region Implementation of IModuleOutputFallbackConfiguration

        /// <summary>
        /// Returns true if output fallback behavior is a fixed value.
        /// </summary>
        public bool IsFixedValue
        {
            get { return _isFixedValue; }
        }

        /// <summary>
        /// Gets the fixed value bytes.
        /// </summary>
        public byte[] FixedValueBytes
        {
            get { return _fixedValueBytes; }
        }

        #endregion

    }
}
