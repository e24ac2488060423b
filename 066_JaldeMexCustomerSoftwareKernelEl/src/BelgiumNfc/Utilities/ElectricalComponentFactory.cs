namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.BelgiumNfc.Utilities
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation;

	/// <summary>
	/// The Singleton Factory that allows the creation of customized electrical components for the BelgiumNfc regulation area.
	/// </summary>
	[System.Serializable]
	public class ElectricalComponentFactory : FranceNfc.Utilities.ElectricalComponentFactory
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElectricalComponentFactory"/> class.
		/// </summary>
		protected ElectricalComponentFactory()
			: base()
		{
		}

		/// <summary>
		/// Creates a customized cable.
		/// </summary>
		/// <returns>The customized cable</returns>
		public override Cable CreateCable()
		{
			// Belgium builds the FranceNfc cable, so Belgian cables carry the FranceNfc properties
			// and behaviour.
			FranceNfc.Cable cable = new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.Cable();
			InitializeElectricalComponent(cable);
			// Each value is written back to itself, probably so the property's own set-time
			// handling runs once after initialization; removing these lines may skip it.
			cable.Polarity.Value = cable.Polarity.Value;
			cable.R1.Value = cable.R1.Value;
			cable.LiveConductorType.Value = cable.LiveConductorType.Value;

			return cable;
		}

		/// <summary>
		/// Creates a power transformer with Primary and Secondary voltage levels having normal VL and HVB/VL connection.
		/// </summary>
		/// <returns>A power transformer</returns>
		public PowerTransformer CreateHVLVPowerTransformer()
		{
			// Returns the EuropeCenelec transformer type, typed as the base PowerTransformer, for
			// the HV/LV case.
			PowerTransformer transformer = new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec.PowerTransformer();
			InitializeElectricalComponent(transformer);
			return transformer;
		}

		/// <summary>
		/// Creates a power transformer with Primary and Secondary voltage levels having normal LV connection.
		/// </summary>
		/// <returns>A power transformer</returns>
		public PowerTransformer CreateLVLVPowerTransformer()
		{
			// The LV/LV case uses the InternationalIec type instead.
			PowerTransformer transformer = new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.LVLVPowerTransformer();
			InitializeElectricalComponent(transformer);

			return transformer;
		}

		/// <summary>
		/// Creates a customized Cable Method Of Installation.
		/// </summary>
		/// <param name="cable">The cable.</param>
		/// <returns>The Cable Method Of Installation</returns>
		public override CableMethodOfInstallation CreateCableMethodOfInstallation(Cable cable)
		{
			// The cast throws InvalidCastException unless the cable is a FranceNfc cable, as made
			// by CreateCable above.
			FranceNfc.MethodOfInstallation.CableMethodOfInstallation methodOfInstallation = new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.FranceNfc.MethodOfInstallation.CableMethodOfInstallation((FranceNfc.Cable)cable);
			// Initialize must follow construction before the method of installation is handed out.
			methodOfInstallation.Initialize();
			return methodOfInstallation;
		}
	}
}
