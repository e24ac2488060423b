namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// A source of a component count.
	/// </summary>
	public interface IComponentCountSource
	{
		/// <summary>
		/// Gets or sets the component count.
		/// </summary>
		IntegerElectricalProperty ComponentCount { get; set; }
	}
}
