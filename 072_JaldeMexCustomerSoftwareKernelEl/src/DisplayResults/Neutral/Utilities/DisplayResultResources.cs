namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities
{
	using System.Reflection;
	using System.Xml;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Utilities;

	/// <summary>
	/// This class is the accessor to the display result dictionaries.
	/// </summary>
	[System.Serializable]
    public sealed class DisplayResultResources : AbstractAssemblyResources
	{
		/// <summary>
		/// Created eagerly when the type is first used, so the event subscription and the first
		/// factory load happen then.
		/// </summary>
		private static readonly DisplayResultResources instanceItem = new DisplayResultResources();
		private bool cacheLoaded;

		// displayResult resources factory
		private DisplayResultFactory displayResultResourcesFactoryItem;

		/// <summary>
		/// Initializes a new instance of the <see cref="DisplayResultResources"/> class.
		/// </summary>
		/// <remarks>
		/// constructor.
		/// add a handler for the setting property changed event.
		/// instantiate a DisplayResultFactory instantiated in a regulation area dedicated dll.
		/// build the dictionary accessor from the dictionaries path setting.
		/// </remarks>
		private DisplayResultResources()
		{
			// Removing the handler before adding it keeps a single subscription even if this
			// constructor runs more than once.
			ElectricalResourcesResources.Instance.RegulationAreaChanged -= new System.EventHandler(this.Settings_RegulationAreaChanged);
			ElectricalResourcesResources.Instance.RegulationAreaChanged += new System.EventHandler(this.Settings_RegulationAreaChanged);

			this.displayResultResourcesFactoryItem = BuildDisplayResultFactoryInstance();
			this.Dictionary = this.BuildDictionaryAccessorInstance(Settings.Default.DisplayResultDictionaries);  
		}

		/// <summary>
		/// Gets the singleton instance of <see cref="DisplayResultResources"/>.
		/// </summary>
		/// <value>The <see cref="DisplayResultResources"/> singleton instance.</value>
		public static DisplayResultResources Instance
		{
			get
            {
                // The property cache is filled on first access through Instance rather than in the
                // constructor; the flag is set before loading so the loader can call Instance
                // again without recursing.
                if (!instanceItem.cacheLoaded)
                {
                    instanceItem.cacheLoaded = true;
                    ElectricalPropertyLoader.CacheDisplayResultProperties();
                }
				return instanceItem;
            }
		}

		public DisplayResultFactory DisplayResultFactory
		{
			get { return this.displayResultResourcesFactoryItem; }
		}

		/// <summary>
		/// Gets the regulation area in which the V5 application is.
		/// </summary>
		/// <value>The regulation area code.</value>
		protected override string RegulationArea
		{
			get { return ElectricalResourcesResources.Instance.RegulationAreaSetting; }
		}

		/// <summary>
		/// Handles the RegulationAreaCodeChanged event, updates resources upon regulation area change.
		/// </summary>
		/// <param name="sender">Event sender.</param>
		/// <param name="e">Event arguments.</param>
		private void Settings_RegulationAreaChanged(object sender, System.EventArgs e)
		{
			// Factory and dictionaries are rebuilt for the new area before the property cache is
			// reloaded, so the cache is filled from the new dictionaries.
			this.displayResultResourcesFactoryItem = BuildDisplayResultFactoryInstance();
            this.Dictionary = this.BuildDictionaryAccessorInstance(Settings.Default.DisplayResultDictionaries);
            ElectricalPropertyLoader.CacheDisplayResultProperties();
        }

		/// <summary>
		/// Builds the display result factory instance.
		/// based on its settings for the active regulation area otherwise on its parent area settings.
		/// </summary>
		/// <returns>the display result resources factory instance.</returns>
        public static DisplayResultFactory BuildDisplayResultFactoryInstance()
		{
			string fallback = string.Empty;
			string currentRegulationAreaCode = ElectricalResourcesResources.Instance.RegulationAreaSetting;
			var doc = new XmlDocument();
			doc.LoadXml(Settings.Default.DisplayResultFactories);

			// resolves the regulation area
			while (string.IsNullOrEmpty(fallback))
			{
				XmlNode node = doc.SelectSingleNode("//DisplayResultFactory[@RegulationArea='" + currentRegulationAreaCode + "']/@Class");
				if (node != null)
				{
					fallback = node.Value;
				}
				else
				{
					currentRegulationAreaCode = RegulationAreaManager.GetParentRegulationArea(currentRegulationAreaCode);
				}
			}

			var assembly = Assembly.GetExecutingAssembly();
			// The class name is looked up in this assembly only, and the true argument allows a
			// non-public constructor.
			return (DisplayResultFactory)System.Activator.CreateInstance(assembly.GetType(fallback), true);
		}
	}
}
