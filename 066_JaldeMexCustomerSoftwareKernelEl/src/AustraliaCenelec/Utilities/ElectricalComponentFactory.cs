namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.AustraliaCenelec.Utilities
{
	/// <summary>
	/// The Singleton Factory that allows the creation of customized electrical components for the AustraliaCenelec regulation area.
	/// </summary>
	[System.Serializable]
	[NCover.CoverageExclude]
	public class ElectricalComponentFactory : EuropeCenelec.Utilities.ElectricalComponentFactory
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
		public override JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Cable CreateCable()
		{
			// Builds this area's own Cable, which adds the FInsulation property.
			Cable cable = new Cable();
			InitializeElectricalComponent(cable);
			// Self-assignment, probably meant to run each property's set-time handling after
			// initialization, as in the other factories.
			cable.Polarity.Value = cable.Polarity.Value;
			cable.R1.Value = cable.R1.Value;
			cable.LiveConductorType.Value = cable.LiveConductorType.Value;

			return cable;
		}
	}
}
