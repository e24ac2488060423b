using System;
using System.Collections.Generic;
using System.Resources;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities
{
    /// <summary>
    /// Main class to load Electrical resources assembly
    /// </summary>
    public class ElectricalSolutionResources : AbstractAssemblyResources
    {
        /// <summary>
        /// Eager static creation makes the constructor, and the event subscription inside it, run
        /// exactly once per application domain.
        /// </summary>
        private static readonly ElectricalSolutionResources instanceItem = new ElectricalSolutionResources();
        /// <summary>
        /// The flag is set before the loaders run, so an exception thrown by a loader does not
        /// cause a retry on the next access.
        /// </summary>
        private bool cacheLoaded = false;

        /// <summary>
        /// Initializes a new instance of the ElectricalSolutionResources class.
        /// </summary>
        private ElectricalSolutionResources()
            : base()
        {
            // The module's text dictionary is the shared neutral accessor and not a dictionary for
            // a particular regulation area.
            Dictionary = NeutralDictionaryAccessor.Instance;
            // Unsubscribing first means the handler is never attached twice, even if this
            // constructor were run again.
            ElectricalResourcesResources.Instance.RegulationAreaChanged -= new EventHandler(Settings_RegulationAreaChanged);
            ElectricalResourcesResources.Instance.RegulationAreaChanged += new EventHandler(Settings_RegulationAreaChanged);
        }

        /// <summary>
        /// Gets the Instance property
        /// </summary>
        public static ElectricalSolutionResources Instance
        {
            get
            {
                // The first read of Instance pays for all four preload passes; every later read
                // returns at once.
                if (!instanceItem.cacheLoaded)
                {
                    // Fill the cache for the electrical engine
                    instanceItem.cacheLoaded = true;
                    // This order matches the regulation area handler below; keep both lists the
                    // same when adding a loader.
                    ElectricalPropertyLoader.CacheDevicesProperties();
                    ElectricalPropertyLoader.CacheWishesProperties();
                    ElectricalPropertyLoader.CacheSolutionsProperties();
                    ElectricalPropertyLoader.CacheDisplayResultProperties();
                }
                return instanceItem;
            }
        }

        /// <summary>
        /// Gets the RegulationArea property
        /// </summary>
        protected override string RegulationArea
        {
            // The area is always read live from the resources singleton and never cached here, so
            // a change takes effect on the next lookup.
            get { return ElectricalResourcesResources.Instance.RegulationAreaSetting; }
        }

        /// <summary>
        /// Called when [settings regulation area changed].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void Settings_RegulationAreaChanged(object sender, EventArgs e)
        {
            // Type data depends on the regulation area, so all four passes run again each time the
            // area changes.
            ElectricalPropertyLoader.CacheDevicesProperties();
            ElectricalPropertyLoader.CacheWishesProperties();
            ElectricalPropertyLoader.CacheSolutionsProperties();
            ElectricalPropertyLoader.CacheDisplayResultProperties();
        }
    }

    /// <summary>
    /// Neutral dictionary accessor
    /// </summary>
    [global::System.Serializable]
    public class NeutralDictionaryAccessor : AbstractDictionaryAccessor
    {
        private static readonly NeutralDictionaryAccessor instanceItem = new NeutralDictionaryAccessor();

        /// <summary>
        /// Initializes a new instance of the NeutralDictionaryAccessor class.
        /// </summary>
        protected NeutralDictionaryAccessor()
        {
            // The resource base name must match the embedded resource in this assembly; if it does
            // not, lookups fail when a string is asked for, not when the manager is built.
            Dictionary = new ResourceManager("JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Dictionary", Assembly.GetExecutingAssembly());
            // No parent accessor is set, so this dictionary ends the fallback chain.
            ParentRegulationAreaDictionaryAccessor = null;
        }

        /// <summary>
        /// Gets the Instance property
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
