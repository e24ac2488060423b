using System;
using System.Reflection;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Utilities
{
    /// <summary>
    /// This class holds instances of the electricalResources assembly factories and dictionaries
    /// Since the assembly is NOT regulation area specific, this class instanciates the right
    /// classes using the "SystemConfiguration" singleton class.
    /// </summary>
    [Serializable()]
    public sealed class ElectricalEquipmentSizingResources : AbstractAssemblyResources
    {
        #region Fields
        /// <summary>
        /// A single eager instance is built when the type initialises. Its constructor reads the
        /// current regulation area at that moment.
        /// </summary>
        private static readonly ElectricalEquipmentSizingResources instanceItem = new ElectricalEquipmentSizingResources();
        private ElectricalEquipmentSizingFactory electricalEquipmentSizingFactoryItem;
        #endregion

        #region Properties

        /// <summary>
        /// Recovering the singleton instance.
        /// </summary>
        public static ElectricalEquipmentSizingResources Instance
        {
            get
            {
                return instanceItem;
            }
        }

        /// <summary>
        /// The electrical equipment sizing factory for the current regulation area.
        /// </summary>
        public ElectricalEquipmentSizingFactory ElectricalEquipmentSizingFactory
        {
            get { return this.electricalEquipmentSizingFactoryItem; }
        }

        /// <summary>
        /// The current regulation area setting.
        /// </summary>
        protected override string RegulationArea
        {
            get { return ElectricalResourcesResources.Instance.RegulationAreaSetting; }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor of ElectricalEquipmentSizingResources.
        /// </summary>
        private ElectricalEquipmentSizingResources()
        {
            // Removing the handler before adding it keeps it from being registered twice.
            ElectricalResourcesResources.Instance.RegulationAreaChanged -= Settings_RegulationAreaChanged;
            ElectricalResourcesResources.Instance.RegulationAreaChanged += Settings_RegulationAreaChanged;
            // The factory and the dictionary are built together, so they always belong to the same
            // regulation area.
            this.electricalEquipmentSizingFactoryItem = BuildElectricalEquipmentSizingFactoryInstance();
            this.Dictionary = this.BuildDictionaryAccessorInstance(
                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Properties.Settings.Default.Dictionaries);
        }
        #endregion

        #region Methods

        #region Handling ElectricalResources Changements

        /// <summary>
        /// The current regulation area setting changement handler.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Settings_RegulationAreaChanged(object sender, EventArgs e)
        {
            // This rebuilds both the factory and the dictionary for the new area. Readers during
            // the swap may briefly see the new factory alongside the old dictionary.
            this.electricalEquipmentSizingFactoryItem = BuildElectricalEquipmentSizingFactoryInstance();
            this.Dictionary = this.BuildDictionaryAccessorInstance(
                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Properties.Settings.Default.Dictionaries);
        }
        #endregion

        /// <summary>
        /// Creates an ElectricalEquipmentSizingFactory instance for the current regulation area.
        /// </summary>
        /// <returns> ElectricalEquipmentSizingFactory instance for the current regulation area.</returns>
        private static ElectricalEquipmentSizingFactory BuildElectricalEquipmentSizingFactoryInstance()
        {
            string currentClassName = "";
            string currentRegulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;
            XmlDocument xmlDocument = new XmlDocument();
            // A null resolver keeps the XML load from fetching external entities or DTDs.
            xmlDocument.XmlResolver = null;
            xmlDocument.LoadXml(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Properties.Settings.Default.ElectricalEquipmentSizingFactories);
            // The loop climbs the regulation area parents until some ancestor has a configured
            // factory. It ends only if one does, or if GetParentRegulationArea throws.
            while (String.IsNullOrEmpty(currentClassName))
            {
                // The area name is joined straight into the XPath, so a name containing a quote
                // breaks the query.
                XmlNode resultClassNode = xmlDocument.SelectSingleNode("//ElectricalEquipmentSizingFactory[@RegulationArea='" + currentRegulationArea + "']/@Class");
                if (resultClassNode != null)
                {
                    currentClassName = resultClassNode.Value;
                }
                else
                {
                    //We need to ask the Register for the inherited regulation area
                    currentRegulationArea = RegulationAreaManager.GetParentRegulationArea(currentRegulationArea);
                }
            }
            // The class name must be a full type name in this assembly, or GetType returns null
            // and CreateInstance throws. Passing true allows non-public constructors.
            return (ElectricalEquipmentSizingFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(currentClassName), true);
        }
        #endregion
    }
}
