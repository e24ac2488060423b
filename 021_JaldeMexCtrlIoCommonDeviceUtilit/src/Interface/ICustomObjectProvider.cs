using System.Collections.Generic;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities.Interface
{
    /// <summary>
    /// Gives access to extra objects attached to an element beyond its typed members.
    /// </summary>
    public interface ICustomObjectProvider
    {
        /// <summary>
        /// The element type is object, so callers must check types themselves.
        /// </summary>
        IEnumerable<object> GetCustomObjects();
    }
}
