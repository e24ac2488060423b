using System;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities
{
    /// <summary>
    /// Represents the accessor dictionary of the solution calculation assembly.
    /// </summary>
    [Serializable]
    public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
    {
        /// <summary>
        /// Prevents a new instantiation of the instanceItem.
        /// Instantiates in the constructor the dictionary and its path.
        /// </summary>
        protected NeutralDictionaryAccessor()
        {            
            // The resource base name must match the embedded Dictionary resource in this assembly,
            // or every lookup fails at run time rather than at build time.
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral" + ".Dictionary", Assembly.GetExecutingAssembly());
            // A null parent means lookups in this dictionary fall back to nothing higher.
            ParentRegulationAreaDictionaryAccessor = null;
        }

        /// <summary>
        /// Gets the instance of the neutral dictionary accessor.
        /// </summary>
        /// <value>The instance of the neutral dictionary accessor.</value>
		public static NeutralDictionaryAccessor Instance { get { return instanceItem; } }

        // Singleton pattern thread-safe with outline instantiate of Singleton.

        private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();
    }
}
