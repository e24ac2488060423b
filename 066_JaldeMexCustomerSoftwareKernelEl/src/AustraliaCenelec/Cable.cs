namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

	/// <summary>
	/// Represent an electrical cable for the Australia regulation area.
	/// </summary>
	[System.Serializable]
	[NCover.CoverageExclude]
	public class Cable : EuropeCenelec.Cable
	{
		#region Attributes
		/// <summary>
		/// Backing field for property <see cref="FInsulation"/>.
		/// </summary>
		private DoubleElectricalProperty fInsulationProperty;
		#endregion

		#region Constructor
		/// <summary>
		/// Initializes a new instance of the <see cref="Cable"/> class.
		/// </summary>
		public Cable()
		{
            // The FInsulation property must exist before overrides such as
            // SetCoherenceModeForNewInstallation read it, or they hit a null field.
            this.BuildProperties();
        }
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets the <see cref="FInsulationProperty"/> property.
		/// </summary>
		/// <value>The fInsulation property.</value>
		protected DoubleElectricalProperty FInsulationProperty
		{
			get
			{
				return this.fInsulationProperty;
			}

			set
			{
				this.fInsulationProperty = value;
			}
		}

		/// <summary>
		/// Gets or sets <see cref="DoubleElectricalProperty"/> representing the FInsulation cable property used to customize the instanced cable.
		/// </summary>
		public DoubleElectricalProperty FInsulation
		{
			get
			{
				return this.fInsulationProperty;
			}

			protected set
			{
				this.fInsulationProperty = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the coherence mode for new installation.
		/// </summary>
		protected override void SetCoherenceModeForNewInstallation()
		{
			base.SetCoherenceModeForNewInstallation();
			// FInsulation is calculable for a new installation, not entered by hand.
			this.fInsulationProperty.InputMode = InputMode.Calculable;
		}

		/// <summary>
		/// Subscribes this cable to events.
		/// </summary>
		protected override void SubscribeToEvents()
		{
			base.SubscribeToEvents();
		}
		#endregion


		/// <summary>
		/// Builds the properties.
		/// </summary>
		private void BuildProperties()
		{
            AbstractAssemblyResources ress = ElectricalEquipmentResources.Instance;
            // The property is keyed by resource id and by the property name "FInsulation";
            // renaming the property means changing this string too.
            this.fInsulationProperty = new DoubleElectricalProperty(ress, "EC.CBL.ATT.Finsulation", this.GetType(), this, "FInsulation");
		}
	}
}
