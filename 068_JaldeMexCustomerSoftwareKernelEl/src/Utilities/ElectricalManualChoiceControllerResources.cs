using System;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Utilities
{
    /// <summary>
    /// Class that gives access to the resources of the manual choice controllers.
    /// This is a singleton class.
    /// </summary>
    public class ElectricalManualChoiceControllerResources : AbstractAssemblyResources
    {
        /// <summary>
        /// Created once when the class is initialised; the private constructor keeps every access
        /// on this instance.
        /// </summary>
        private static readonly ElectricalManualChoiceControllerResources instanceItem = new ElectricalManualChoiceControllerResources();

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        private ElectricalManualChoiceControllerResources()
        {
            // Lookups go through the single neutral dictionary accessor.
            Dictionary = NeutralDictionaryAccessor.Instance;
        }

        #endregion

        /// <summary>
        /// Singleton Instance of the class.
        /// </summary>
        public static ElectricalManualChoiceControllerResources Instance
        {
            get
            {
                return instanceItem;
            }
        }

        protected override string RegulationArea
        {
            get
            {
                // The regulation area is read from the shared resources setting on each access, so
                // a changed setting takes effect at once.
                return ElectricalResourcesResources.Instance.RegulationAreaSetting;
            }
        }
    }

    /// <summary>
    /// Class that handles NEUTRAL resources dictionary access.
    /// </summary>
    [Serializable]
    public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
    {
        private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();

        /// <summary>
        /// Constructor
        /// </summary>
        protected NeutralDictionaryAccessor()
        {
            // The resource base name must match the embedded resource name in this assembly, or no
            // lookup succeeds.
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController.Dictionary", Assembly.GetExecutingAssembly());
            // Null parent: no other regulation area dictionary is set above this one.
            ParentRegulationAreaDictionaryAccessor = null;
        }

        /// <summary>
        /// Instance of the dictionary.
        /// </summary>
        public static NeutralDictionaryAccessor Instance
        {
            get
            {
                return instanceItem;
            }
        }
    }
}
