using System.Reflection;
using System.Resources;
using System;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities
{
    /// <summary>
    /// Neutral dictionary accessor.
    /// </summary>
    [Serializable()]
    public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
    {
        //Singleton
        private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();

        
        /// <summary>
        /// Constructor of NeutralDictionaryAccessor.
        /// </summary>
        protected NeutralDictionaryAccessor()
        {
            // The resource base name has to match the embedded resource of this assembly,
            // otherwise lookups fail at run time.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Dictionary", Assembly.GetExecutingAssembly());
            // The neutral dictionary is the root and has no parent to fall back on.
            this.ParentRegulationAreaDictionaryAccessor = null;
        }

        /// <summary>
        /// Gets the instance of singleton NeutralDictionaryAccessor.
        /// </summary>
        public static NeutralDictionaryAccessor Instance
        {
            get
            {
                return NeutralDictionaryAccessor.instanceItem;
            }
        }
    }
}
