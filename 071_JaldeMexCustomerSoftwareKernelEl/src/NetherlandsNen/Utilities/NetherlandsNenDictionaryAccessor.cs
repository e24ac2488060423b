#region

using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities;
using JaldeMex.CustomerSoftware.Kernel.NCover;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen.Utilities
{
    /// <summary>
    /// Netherlands Nen dictionnary accessor.
    /// </summary>
    [CoverageExclude]
    public class NetherlandsNenDictionaryAccessor : EuropeCenelecDictionaryAccessor
    {
        /// <summary>
        /// Singleton instance, singleton mandatory because translations managed by values for all instances.
        /// </summary>
        private static readonly NetherlandsNenDictionaryAccessor instanceItem = new NetherlandsNenDictionaryAccessor();

        /// <summary>
        /// Prevents a default instance of the <see cref="NetherlandsNenDictionaryAccessor" /> class from being created.
        /// </summary>
        protected NetherlandsNenDictionaryAccessor()
        {
            // The resource name must match the embedded Dictionary resource's full name in this
            // assembly, or lookups find nothing.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.NetherlandsNen.Dictionary", Assembly.GetExecutingAssembly());
            // Keys missing from the Dutch dictionary fall back to the Cenelec dictionary.
            this.ParentRegulationAreaDictionaryAccessor = EuropeCenelecDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Gets Singleton instance of NetherlandsNenDictionaryAccessor
        /// </summary>
        public static NetherlandsNenDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
    }
}
