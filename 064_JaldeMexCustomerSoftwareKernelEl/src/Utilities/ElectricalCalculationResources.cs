namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities {

	using System;
	using System.Reflection;
	using System.Xml;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

	[Serializable]
	public sealed class ElectricalCalculationResources : AbstractAssemblyResources {
		private static readonly ElectricalCalculationResources instanceItem = new ElectricalCalculationResources();

		private ElectricalCalculationFactory electricalCalculationFactoryItem;

		private ElectricalCalculationResources() {
			// Removing first keeps the handler registered only once.
			ElectricalResourcesResources.Instance.RegulationAreaChanged -= new EventHandler(Settings_RegulationAreaChanged);
			ElectricalResourcesResources.Instance.RegulationAreaChanged += new EventHandler(Settings_RegulationAreaChanged);
			// The factory is built before the dictionary is assigned, so a failed lookup aborts
			// the singleton's construction.
			electricalCalculationFactoryItem = BuildElectricalCalculationFactoryInstance();
			base.Dictionary = NeutralDictionaryAccessor.Instance;
		}

		public static ElectricalCalculationResources Instance {
			get {
				return instanceItem;
			}
		}

		public ElectricalCalculationFactory ElectricalCalculationFactory {
			get {
				return electricalCalculationFactoryItem;
			}
		}

		protected override string RegulationArea {
			get {
				return ElectricalResourcesResources.Instance.RegulationAreaSetting;
			}
		}

		private void Settings_RegulationAreaChanged(object sender, EventArgs e) {
			// Replaces the factory wholesale, so callers holding the old factory keep it.
			electricalCalculationFactoryItem = BuildElectricalCalculationFactoryInstance();
		}

		/// <summary>
		/// Read the electrical calculation settings to get the factory class of the regulation area.
		/// </summary>
		/// <returns>A dynamically created instance of the factory class.</returns>
		private static ElectricalCalculationFactory BuildElectricalCalculationFactoryInstance() {
			string electricalCalculationFactoryString = "";
			string regulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;
			XmlDocument serviceDocument = new XmlDocument();
			serviceDocument.LoadXml(global::JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Properties.Settings.Default.ElectricalCalculationSettings);
			// Climbs to parent regulation areas until one has a Class attribute; if no ancestor
			// has an entry, the outcome depends on GetParentRegulationArea.
			while (string.IsNullOrEmpty(electricalCalculationFactoryString)) {
				// The area is spliced into the XPath unescaped, so an apostrophe in it breaks the
				// query.
				XmlNode electricalCalculationFactoryNameClass = serviceDocument.SelectSingleNode("//ElectricalCalculationFactory[@RegulationArea='" + regulationArea + "']/@Class");
				if (electricalCalculationFactoryNameClass != null) {
					electricalCalculationFactoryString = electricalCalculationFactoryNameClass.Value;
				} else {
					regulationArea = RegulationAreaManager.GetParentRegulationArea(regulationArea);
				}
			}
			// The class name must resolve within this assembly; the true flag also allows
			// non-public constructors.
			return (ElectricalCalculationFactory)Activator.CreateInstance(Assembly.GetExecutingAssembly().GetType(electricalCalculationFactoryString), true);
		}
	}
}
