namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities
{
    using System;
    using System.Reflection;
    using System.Resources;
    using Kernel.ElectricalEquipment.Utilities;
    using Kernel.Notifying;

    /// <summary>
    /// Provides IEC export for variables
    /// </summary>
    [Serializable]
    public class InternationalIecDictionaryAccessor : NeutralDictionaryAccessor
    {
        /// <summary>
        /// Instance of the InternationalIecDictionaryAccessor. Only one instance is authorized.
        /// </summary>
        private static readonly InternationalIecDictionaryAccessor instanceItem = new InternationalIecDictionaryAccessor();

        /// <summary>
        /// Avoid the default constructor. 
        /// </summary>
        protected InternationalIecDictionaryAccessor()
        {          
            // The resource base name must match the embedded Dictionary resource in this assembly,
            // or lookups fail at run time.
            Dictionary =
                new ResourceManager(
                    "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Dictionary",
                    Assembly.GetExecutingAssembly());

            // Keys missing from the IEC dictionary are expected to be looked up in the neutral
            // parent accessor.
            ParentRegulationAreaDictionaryAccessor = NeutralDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Gets the instance of the InternationalIecDictionaryAccessor
        /// </summary>
        public static InternationalIecDictionaryAccessor Instance
        {
            // The single instance is created by the static field initializer; the protected
            // constructor still lets subclasses create more.
            get { return instanceItem; }
        }
    }
}
