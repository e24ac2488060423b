using System;
using System.Resources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities
{
    /// <summary>
    /// ElectricalTopologyResources.
    /// </summary>
    public sealed class ElectricalTopologyResources : AbstractAssemblyResources
    {
        private bool cacheLoaded;
        
        //Singleton
        private static readonly ElectricalTopologyResources instanceItem = new ElectricalTopologyResources();

        #region Constructor
        /// <summary>
        /// Constructor of ElectricalTopologyResources class.
        /// </summary>
        private ElectricalTopologyResources()
        {
            // Resources are read from the neutral dictionary of this assembly.
            this.Dictionary = NeutralDictionaryAccessor.Instance;
            // Unsubscribing before subscribing makes sure the handler is attached only once.
            ElectricalResourcesResources.Instance.RegulationAreaChanged -= this.Settings_RegulationAreaChanged;
            ElectricalResourcesResources.Instance.RegulationAreaChanged += Settings_RegulationAreaChanged;
        }

        /// <summary>
        /// Gets the singleton instance.
        /// </summary>
        public static ElectricalTopologyResources Instance
        {
            get
            {
                ElectricalTopologyResources instance = ElectricalTopologyResources.instanceItem;
                // The cache is filled lazily on the first Instance access, not in the static
                // initializer. The flag is set before loading so that a re-entrant access during
                // loading does not start the loading again. There is no lock, so concurrent first
                // accesses may both load.
                if (!instance.cacheLoaded)
                {
                    instance.cacheLoaded = true;
                    ElectricalPropertyLoader.CacheFunctionalBlocksProperties();
                }
                return instance;
            }
        }
        #endregion //Constructor

        #region AbstractAssemblyResources

        /// <summary>
        /// Gets regulation area of Electrical Resources.
        /// </summary>
        protected override String RegulationArea
        {
            get
            {
                return ElectricalResourcesResources.Instance.RegulationAreaSetting;
            }
        }
        #endregion //AbstractAssemblyResources

        //Events
        #region Events
        /// <summary>
        /// Manages the regulation changed event.
        /// </summary>
        /// <param name="sender">the sender</param>
        /// <param name="e">the event args</param>
        void Settings_RegulationAreaChanged(object sender, EventArgs e)
        {
            // Block properties depend on the regulation area, so a change of area reloads them.
            ElectricalPropertyLoader.CacheFunctionalBlocksProperties();
        }
        #endregion //Events
    }
}
