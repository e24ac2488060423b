using System;
using System.Reflection;
using System.Resources;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Utilities
{
    /// <summary>
    /// Represent the DictionaryAccessor singleton class.
    /// </summary>
    [Serializable]
    public class EuropeCenelecDictionaryAccessor : InternationalIecDictionaryAccessor
    {
        #region Cache aside

        #region Fields
        
        /// <summary>
        /// The single instance is created eagerly when the type is first used. Its constructor
        /// links to the international IEC instance as parent, so that singleton is also created
        /// then.
        /// </summary>
        private static readonly EuropeCenelecDictionaryAccessor instanceItem = new EuropeCenelecDictionaryAccessor();

        #endregion // End of private fields

        #region Properties

        /// <summary>
        /// Singleton access porperty.
        /// </summary>
        public static EuropeCenelecDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }

        #endregion // End of Properties

        #endregion // End of Cache aside

        #region Constructors

        /// <summary>
        /// Protected constructor that initializes all base parameters
        /// </summary>
        protected EuropeCenelecDictionaryAccessor()
        {
            // The resource name must match the embedded resource in this assembly. Keys missing
            // here fall back through ParentRegulationAreaDictionaryAccessor to the international
            // texts.
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.Dictionary", Assembly.GetExecutingAssembly());
            ParentRegulationAreaDictionaryAccessor = InternationalIecDictionaryAccessor.Instance;
        }

        #endregion // End of Constructors
    }
}
