using System;
using System.Collections.Generic;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities
{
    /// <summary>
    /// This is the Dictionaries Manager.
    /// It handles dictionaries creation and destruction.
    /// Dictionaries are a sub class of system resources.
    /// Dictionaries are located in a regulation area.
    /// </summary>
    [Serializable()]
    public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
    {
        #region Fields

        /// <summary>
        /// This is the root dictionary. It has no parent, so lookups stop here.
        /// </summary>
        private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();

        #endregion

        #region Constructors

        protected NeutralDictionaryAccessor()
        {
            Dictionary = new ResourceManager(
                "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral.Dictionary",
                Assembly.GetExecutingAssembly());
            ParentRegulationAreaDictionaryAccessor = null;
        }
        #endregion


        #region Properties

        public static NeutralDictionaryAccessor Instance
        {
            get
            {
                return NeutralDictionaryAccessor.instanceItem;
            }
        }
        #endregion
    }
}
