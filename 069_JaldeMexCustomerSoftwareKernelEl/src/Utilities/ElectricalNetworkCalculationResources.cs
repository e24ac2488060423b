using System;
using System.Reflection;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Gives access to the resources of the network calculation. This is a singleton class.
    /// </summary>
    public class ElectricalNetworkCalculationResources : AbstractAssemblyResources
    {
        private static readonly ElectricalNetworkCalculationResources instanceItem = new ElectricalNetworkCalculationResources();

        private ElectricalNetworkCalculationResources()
        {
            Dictionary = ElectricalNetworkCalculationDictionaryAccessor.Instance;
        }

        /// <summary>
        /// Singleton Instance of the class.
        /// </summary>
        public static ElectricalNetworkCalculationResources Instance
        {
            get { return instanceItem; }
        }

        protected override string RegulationArea
        {
            get { return ElectricalResourcesResources.Instance.RegulationAreaSetting; }
        }
    }

    /// <summary>
    /// Handles the access to the dictionary of the network calculation messages.
    /// </summary>
    [Serializable]
    public class ElectricalNetworkCalculationDictionaryAccessor : AbstractDictionaryAccessor
    {
        private static readonly ElectricalNetworkCalculationDictionaryAccessor instanceItem = new ElectricalNetworkCalculationDictionaryAccessor();

        protected ElectricalNetworkCalculationDictionaryAccessor()
        {
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation.Dictionary", Assembly.GetExecutingAssembly());
            ParentRegulationAreaDictionaryAccessor = null;
        }

        /// <summary>
        /// Instance of the dictionary.
        /// </summary>
        public static ElectricalNetworkCalculationDictionaryAccessor Instance
        {
            get { return instanceItem; }
        }
    }
}
