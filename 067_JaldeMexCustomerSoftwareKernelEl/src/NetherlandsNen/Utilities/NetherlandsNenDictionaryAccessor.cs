using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.NCover;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen.Utilities
{
    [CoverageExclude]
    public class NetherlandsNenDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        /// <summary>
        /// constructor of the subclass. End-users use Instance.
        /// </summary>
        protected NetherlandsNenDictionaryAccessor() : base()
        {
            // The resource name must match the embedded resource path in this assembly, or lookups
            // find nothing here.
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.NetherlandsNen.Dictionary", Assembly.GetExecutingAssembly());
            // Keys missing from the Netherlands dictionary are expected to fall back to the
            // European one set here.
            ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Single instance implementation of the Dictionary object. See GoF Design Pattern
        /// Singleton
        /// </summary>

        private readonly static NetherlandsNenDictionaryAccessor instanceItem =
            new NetherlandsNenDictionaryAccessor();
        /// <summary>
        /// Singleton static access to the unique instance of the Dictionary object.
        /// </summary>
        public static NetherlandsNenDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }
    }
}
