using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Utilities
{
    /// <summary>
    /// Accesses the instances of all France Nfc localization resources.
    /// </summary>
    public class FranceNfcDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        /// <summary>
        /// The <see cref="FranceNfcDictionaryAccessor"/> singleton
        /// </summary>
        private static readonly FranceNfcDictionaryAccessor instanceItem = new FranceNfcDictionaryAccessor();

        /// <summary>
        /// Prevents a default instance of the <see cref="FranceNfcDictionaryAccessor"/> class from being created.
        /// </summary>
        protected FranceNfcDictionaryAccessor()
        {
            // The base name must equal the namespace and name of the embedded Dictionary resource,
            // or lookups find nothing.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.FranceNfc.Dictionary", Assembly.GetExecutingAssembly());
            // Keys missing here are expected to be resolved through the Cenelec accessor, which
            // this links as the parent.
            this.ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Gets the <see cref="FranceNfcDictionaryAccessor"/> singleton.
        /// </summary>                	
        /// <value>The instance.</value>
        public static FranceNfcDictionaryAccessor Instance
        {
            get
            {
                return FranceNfcDictionaryAccessor.instanceItem;
            }
        }
    }
}	
