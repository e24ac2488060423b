namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// A component with a Ks factor.
	/// </summary>
	public interface IKs
	{
		/// <summary>
		/// Gets the Ks factor.
		/// </summary>
		DoubleElectricalProperty Ks { get; }
	}
}
