using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities;
using System.Resources;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Utilities
{
    [Serializable]
    public class FranceNfcDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        #region Implementation of Singleton pattern
        /// <summary>
        /// Created once when the type initializes. The constructor reads
        /// EuropeCenelecDictionaryAccessor.Instance, which initializes the parent first.
        /// </summary>
        private static readonly FranceNfcDictionaryAccessor instanceItem = new FranceNfcDictionaryAccessor();

        /// <summary>
        /// Default parameterless constructor
        /// </summary>
        protected FranceNfcDictionaryAccessor() : base() { 
            // The manifest resource name must match the embedded Dictionary resource of this
            // assembly, or lookups fail at run time.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Dictionary", Assembly.GetExecutingAssembly());
            // Keys missing here are meant to be looked up in the EuropeCenelec dictionary as
            // parent.
            this.ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

        public static FranceNfcDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }
        #endregion
    }
}
