namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Utilities
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Resources;

    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// Gives access to the content of the dictionary associated to this assembly.
    /// Contains its own "<c>ResourceManager</c>", encapsulating the aforementioned dictionary.
    /// </summary>
    [Serializable]
    public class EuropeCenelecDictionaryAccessor : InternationalIec.Utilities.InternationalIecDictionaryAccessor
    {
        /// <summary>
        /// Prevents a default instance of the EuropeCenelecDictionaryAccessor class from being created.
        /// </summary>
        protected EuropeCenelecDictionaryAccessor()
        {
            // The resource name must match the embedded resource name, or lookups will fail.
            this.Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalResources.EuropeCenelec.Dictionary", Assembly.GetExecutingAssembly());
            // Keys missing here are looked up in the international dictionary.
            this.ParentRegulationAreaDictionaryAccessor = InternationalIec.Utilities.InternationalIecDictionaryAccessor.Instance;
        }

        #region Properties
        /// <summary>
        /// Gets the unique instance of the singleton pattern.
        /// </summary>
        public static EuropeCenelecDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Contains the unique instance of the singleton pattern.
        /// </summary>
        static readonly EuropeCenelecDictionaryAccessor instanceItem = new EuropeCenelecDictionaryAccessor();
        #endregion
    }
}
