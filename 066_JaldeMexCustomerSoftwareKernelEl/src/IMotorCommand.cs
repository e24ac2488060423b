namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// A component that may be a motor command.
	/// </summary>
	public interface IMotorCommand
	{
		/// <summary>
		/// Gets a value indicating whether this is a motor command.
		/// </summary>
		bool IsMotorCommand { get; }
	}
}
