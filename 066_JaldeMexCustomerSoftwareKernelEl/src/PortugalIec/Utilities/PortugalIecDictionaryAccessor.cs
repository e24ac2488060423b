using System;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.Utilities
{
    /// <summary>
    /// <see cref="AbstractDictionaryAccessor"/> defining knowledges of Portugal IEC specific electrotechnical.
    /// </summary>
    [Serializable()]
    public class PortugalIecDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Protected empty constructor in order to have a singleton.
        /// </summary>
        protected PortugalIecDictionaryAccessor()
        {
            // Looks up Portugal strings first. Keys missing here fall back to the parent
            // EuropeCenelec accessor.
            Dictionary = new System.Resources.ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PortugalIec.Dictionary", System.Reflection.Assembly.GetExecutingAssembly());
            //Initialize Parent Dictionary Accessor
            ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;

        }
        #endregion

        #region MEMBERS
        /// <summary>
        /// Gets the uniq instance of <see cref="PortugalIecDictionaryAccessor"/>.
        /// </summary>
        public static new PortugalIecDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
        #endregion

        #region STATIC FIELDS
        /// <summary>
        /// Created eagerly when the class is first used, so the parent Instance is resolved during
        /// that initialization.
        /// </summary>
        private static readonly PortugalIecDictionaryAccessor instanceItem = new PortugalIecDictionaryAccessor();
        #endregion
    }
}
