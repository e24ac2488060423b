namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// A component connected to the equipotential bounding.
	/// </summary>
	public interface IConnectedToEquipotentialBounding
	{
		/// <summary>
		/// Gets the Ra resistance.
		/// </summary>
		DoubleElectricalProperty Ra { get; }

		/// <summary>
		/// Gets the Rb resistance.
		/// </summary>
		DoubleElectricalProperty Rb { get; }

		/// <summary>
		/// Gets the system earthing arrangement.
		/// </summary>
		StringCollectionElectricalProperty SystemEarthingArrangement { get; }
	}
}
