namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Resources;

    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Gives access to the content of the dictionary associated to this assembly.
    /// Contains its own "<c>ResourceManager</c>", encapsulating the aforementioned dictionary.
    /// </summary>
    [Serializable]
    public class FranceNfcDictionaryAccessor : EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor
    {
        /// <summary>
        /// Prevents a default instance of the FranceNfcDictionaryAccessor class from being created.
        /// </summary>
        protected FranceNfcDictionaryAccessor()
        {
            // The resource name must match the embedded resource name, or lookups will fail.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.FranceNfc.Dictionary", Assembly.GetExecutingAssembly());
            // Keys missing here are looked up in the European dictionary, which forms the parent
            // chain.
            this.ParentRegulationAreaDictionaryAccessor = EuropeCenelec.Utilities.EuropeCenelecDictionaryAccessor.Instance;
        }

        #region Properties
        /// <summary>
        /// Gets the unique instance of the singleton pattern.
        /// </summary>
        public static FranceNfcDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Contains the unique instance of the singleton pattern.
        /// </summary>
        static readonly FranceNfcDictionaryAccessor instanceItem = new FranceNfcDictionaryAccessor();
        #endregion
    }
}
