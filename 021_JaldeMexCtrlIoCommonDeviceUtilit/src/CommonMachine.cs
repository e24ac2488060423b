using JaldeMex.CtrlIo.CommonDeviceUtilities.Interface;
using System.Collections.Generic;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
    public class CommonMachine : ICommonMachine, ICustomObjectProvider
    {
        #region ICommonMachine implementation

        /// <summary></summary>
        public string Author { get; set; }

        /// <summary></summary>
        public string Company { get; set; }

        /// <summary></summary>
        public string Decription { get; set; }

        /// <summary></summary>
        public ICommonDevice Device { get; set; }

        /// <summary></summary>
        public string Id { get; set; }

        /// <summary></summary>
        public string Title { get; set; }

        /// <summary></summary>
        public string Version { get; set; }

        #endregion ICommonMachine implementation

        #region ICustomObjectProvider implementation

        /// <summary></summary>
        public IEnumerable<object> GetCustomObjects()
        {
            // No custom objects yet.
            return new object[0];
        }

        #endregion ICustomObjectProvider implementation

        #region Other public properties

        /// <summary></summary>
        public string Location { get; set; }

        #endregion Other public properties
    }
}
