using System;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Singleton that resolves import message texts from the embedded Dictionary resource of this
    /// assembly.
    /// </summary>
    [Serializable]
    public class Ecodial34CompatibilityDictionaryAccessor : AbstractDictionaryAccessor
    {
        private static readonly Ecodial34CompatibilityDictionaryAccessor instanceItem = new Ecodial34CompatibilityDictionaryAccessor();

        protected Ecodial34CompatibilityDictionaryAccessor()
        {
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility.Dictionary",
                                             Assembly.GetExecutingAssembly());
            // No parent accessor is set, so lookups never fall back to a regulation-area
            // dictionary.
            ParentRegulationAreaDictionaryAccessor = null;
        }

        public static Ecodial34CompatibilityDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
    }
}
