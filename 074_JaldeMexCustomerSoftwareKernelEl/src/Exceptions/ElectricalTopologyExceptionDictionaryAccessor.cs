using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System.Resources;
using System.Reflection;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions
{
    /// <summary>
    /// DictionaryAccessor for dictionary to the assembly Kernel.ElectricalTopology.
    /// </summary>
    [Serializable()]
    public sealed class ElectricalTopologyExceptionDictionaryAccessor : AbstractDictionaryAccessor
    {
        #region Private fields

        private static readonly ElectricalTopologyExceptionDictionaryAccessor instanceItem = new ElectricalTopologyExceptionDictionaryAccessor();
        #endregion

        #region Public properties

        public static ElectricalTopologyExceptionDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor of ElectricalTopologyExceptionDictionaryAccessor.
        /// </summary>
        public ElectricalTopologyExceptionDictionaryAccessor() 
            : base()
        {
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions.ElectricalTopologyException", 
                Assembly.GetExecutingAssembly());
            ParentRegulationAreaDictionaryAccessor = null;
        }
        #endregion
    }
}
