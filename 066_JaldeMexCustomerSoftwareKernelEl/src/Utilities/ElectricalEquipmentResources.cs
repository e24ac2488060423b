using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using System.Resources;
using System.Reflection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Properties;

using System.Xml;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities
{
    /// <summary>
    /// Process-wide resources. Holds the component factory and dictionary for the current
    /// regulation area and rebuilds both when the area changes.
    /// </summary>
    public sealed class ElectricalEquipmentResources : AbstractAssemblyResources
    {
        #region LOCAL VARIABLES
        private bool cacheLoaded = false;
        private ElectricalComponentFactory electricalComponentFactoryItem;
        #endregion

        #region STATIC VARIABLES
        private static readonly ElectricalEquipmentResources instanceItem = new ElectricalEquipmentResources();
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// Constructor
        /// </summary>
        private ElectricalEquipmentResources()
        {
            // Removing the handler before adding it prevents a duplicate subscription.
            ElectricalResourcesResources.Instance.RegulationAreaChanged -= Settings_RegulationAreaChanged;
            ElectricalResourcesResources.Instance.RegulationAreaChanged += Settings_RegulationAreaChanged;

            // Built before any property cache load. The cache is loaded only on first access
            // through Instance.
            electricalComponentFactoryItem = BuildElectricalComponentFactoryInstance();
            Dictionary = BuildDictionaryAccessorInstance(Settings.Default.Dictionaries);
        }
        #endregion

        #region MEMBERS

        public static ElectricalEquipmentResources Instance
        {
            get
            {
                //Load Cache information
                if (instanceItem.cacheLoaded == false)
                {
                    // The flag is set before loading so a re-entrant call to Instance during
                    // loading does not start the load again. The check is not locked against other
                    // threads.
                    instanceItem.cacheLoaded = true;
                    ElectricalPropertyLoader.CacheElectricalComponentsProperties();
                }
                return instanceItem;
            }

        }

        public ElectricalComponentFactory ElectricalComponentFactory
        {
            get
            {
                return electricalComponentFactoryItem;
            }
        }
        #endregion

        #region Override

        protected override string RegulationArea
        {
            get
            {
                return JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities.ElectricalResourcesResources.Instance.RegulationAreaSetting;
            }
        }
        #endregion

        #region METHODS

        /// <summary>
        /// Replaces the factory and dictionary. References already taken from the old factory keep
        /// the old area.
        /// </summary>
        private void Settings_RegulationAreaChanged(object sender, EventArgs e)
        {
            electricalComponentFactoryItem = BuildElectricalComponentFactoryInstance();
            Dictionary = BuildDictionaryAccessorInstance(Settings.Default.Dictionaries);
        }

        public static ElectricalComponentFactory BuildElectricalComponentFactoryInstance()
        {
            //Parse Properties
            string ElectricalComponentFactoryClass = "";
            string dmimElectricalComponentFactoryRegulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            XmlDocument xmlDocumentElectricalComponentFactories = new XmlDocument();
            xmlDocumentElectricalComponentFactories.LoadXml(Settings.Default.ElectricalComponentFactories);

            // Walks up the parent chain until some ancestor area has a factory entry. Nothing
            // stops the loop if no ancestor ever matches.
            while (string.IsNullOrEmpty(ElectricalComponentFactoryClass))
            {
                // The area name is placed inside the XPath quotes, so a name containing an
                // apostrophe makes the expression invalid.
                XmlNode xmlNodeElectricalComponentFactory = xmlDocumentElectricalComponentFactories.SelectSingleNode("//ElectricalComponentFactory[@RegulationArea='" + dmimElectricalComponentFactoryRegulationArea + "']/@Class");
                if (xmlNodeElectricalComponentFactory != null)
                {
                    ElectricalComponentFactoryClass = xmlNodeElectricalComponentFactory.Value;
                }
                else
                {
                    dmimElectricalComponentFactoryRegulationArea = RegulationAreaManager.GetParentRegulationArea(dmimElectricalComponentFactoryRegulationArea);
                }
            }
            //Build Instance Object
            return (ElectricalComponentFactory)System.Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(ElectricalComponentFactoryClass), true);
        }

        #endregion
    }
}
