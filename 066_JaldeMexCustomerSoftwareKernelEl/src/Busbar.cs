namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using System;

	using CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using CustomerSoftware.Kernel.ElectricalEquipment.Events;
	using CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
	using CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
	using CustomerSoftware.Kernel.ElectricalResources;

	/// <summary>
	/// Class defining a Busbar
	/// </summary>
	[Serializable]
	public abstract class Busbar : DistributedConstant, IPolaritySource, IDistributionComponent
	{
		#region Fields

		/// <summary>
		///Property corresponding to property EC.BUS.ATT.EquipotentialBoundingTypeOf .
		/// </summary>
		private StringCollectionElectricalProperty equipotentialBoundingTypeOfProperty;

		/// <summary>
		/// Electrical property corresponding to property EC.BUS.ATT.Rating
		/// </summary>
		private DoubleElectricalProperty ratingProperty;

		/// <summary>
		/// Electrical property corresponding to property EC.BUS.ATT.ReactivePowerForCompensationThreshold
		/// </summary>
		private DoubleElectricalProperty reactivePowerForCompensationThreshold;

		#endregion

		#region Construction

		/// <summary>
		/// Initializes a new instance of the <see cref="Busbar"/> class.
		/// </summary>
		protected Busbar()
		{
			// The properties are built in the base constructor path, so they exist before any
			// derived constructor runs.
			this.BuildProperties();

			// Setting Polarity through its display value locks it automatically, which keeps a
			// user-chosen polarity from being recalculated.
			this.Polarity.IsAutomaticallyLockedBySetDisplayValue = true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Builds the electrical properties.
		/// </summary>
		private void BuildProperties()
		{
			ElectricalEquipmentResources resources = ElectricalEquipmentResources.Instance;
			// The property key is EquipotentialBoundingTypeOf, but it is registered under the name
			// "EarthConnectionTypeOf", so that name is what identifies it by name.
			this.equipotentialBoundingTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.BUS.ATT.EquipotentialBoundingTypeOf", GetType(), this, "EarthConnectionTypeOf");
			this.ratingProperty = new DoubleElectricalProperty(resources, "EC.BUS.ATT.Rating", GetType(), this, "Rating");
			this.reactivePowerForCompensationThreshold = new DoubleElectricalProperty(resources, "EC.BUS.ATT.ReactivePowerForCompensationThreshold", GetType(), this, "ReactivePowerForCompensationThreshold");	
		}

		#endregion

		#region Accessors

		/// <summary>
		/// Gets  the <see cref="ElectricalProperty"/>
		/// EquipotentialBoundingTypeOf.
		/// </summary>
		[PastedProperty]
		public StringCollectionElectricalProperty EquipotentialBoundingTypeOf
		{
			get
			{
				return this.equipotentialBoundingTypeOfProperty;
			}
		}

		/// <summary>
		/// Gets the <see cref="ElectricalProperty"/>
		/// Rating: Busbar rating.
		/// </summary>
		public DoubleElectricalProperty Rating
		{
			get
			{
				return this.ratingProperty;
			}
		}

		/// <summary>
		///  Gets the <see cref="ElectricalProperty"/>
		///  ReactivePowerForCompensationThreshold: Reactive power Qr to activate capacitor bank.
		/// </summary>
		[PastedProperty]
		public DoubleElectricalProperty ReactivePowerForCompensationThreshold
		{
			get 
			{ 
				return this.reactivePowerForCompensationThreshold; 
			}

			set 
			{ 
				this.reactivePowerForCompensationThreshold = value; 
			}
		}

		/// <summary>
		/// Modifies for kernel project dev version 0 x25 compatibity.
		/// </summary>
		/// <param name="qrForCompensationThreshold">The qr for compensation threshold.</param>
		public void ModifyForKernelProjectDevVersion0X25Compatibity(double qrForCompensationThreshold)
		{
			ElectricalEquipmentResources resources = ElectricalEquipmentResources.Instance;
			// The property is always rebuilt here, replacing any existing instance, and then takes
			// the threshold value passed in from the older project.
			this.reactivePowerForCompensationThreshold = new DoubleElectricalProperty(resources, "EC.BUS.ATT.ReactivePowerForCompensationThreshold", GetType(), this, "ReactivePowerForCompensationThreshold");
			this.reactivePowerForCompensationThreshold.Value = qrForCompensationThreshold;
		}
		#endregion
	}
}
