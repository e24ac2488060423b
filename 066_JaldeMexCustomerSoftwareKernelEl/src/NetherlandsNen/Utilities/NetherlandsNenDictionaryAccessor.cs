namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Resources;
    using System.Security.Permissions;
    using System.Security.Principal;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    [Serializable]
    public class NetherlandsNenDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        #region Constructors

        protected NetherlandsNenDictionaryAccessor()
        {
            // The Dutch resource set has the CENELEC accessor as its parent, presumably so keys it
            // lacks can be resolved there.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.NetherlandsNen.Dictionary", Assembly.GetExecutingAssembly());
            this.ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

        #endregion

        #region Accessors

        public new static NetherlandsNenDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }

        #endregion

        #region Member
        /// <summary>
        /// A static readonly field initialiser creates exactly one instance, on first use of the
        /// type. By then the CENELEC instance is taken as the parent.
        /// </summary>
        private static readonly NetherlandsNenDictionaryAccessor instanceItem = new NetherlandsNenDictionaryAccessor();
        #endregion
    }
}
