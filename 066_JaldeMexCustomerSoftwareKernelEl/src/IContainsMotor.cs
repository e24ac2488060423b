namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// A component that may contain a motor.
	/// </summary>
	public interface IContainsMotor
	{
		/// <summary>
		/// Gets whether a motor is contained.
		/// </summary>
		BooleanElectricalProperty ContainsMotor { get; }
	}
}
