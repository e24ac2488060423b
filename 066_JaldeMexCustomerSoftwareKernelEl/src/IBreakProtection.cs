namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

	/// <summary>
	/// A component with a break protection type.
	/// </summary>
	public interface IBreakProtection
	{
		/// <summary>
		/// Gets the break protection type.
		/// </summary>
		IBreakProtectionTypeOf BreakProtectionTypeOf { get; }
	}
}
