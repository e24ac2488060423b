namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Collections;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

	/// <summary>
	/// A protecting component.
	/// </summary>
	public interface IProtect
	{
		/// <summary>
		/// Gets the applications.
		/// </summary>
		FlagsEnumElectricalProperty Applications { get; }

		/// <summary>
		/// Gets the detected poles.
		/// </summary>
		IntegerCollectionElectricalProperty DetectedPoles { get; }

		/// <summary>
		/// Gets the phase rating.
		/// </summary>
		DoubleElectricalProperty InPhase { get; }

		/// <summary>
		/// Gets the protection functions.
		/// </summary>
		ProtectionFunctionCollection ProtectionFunctionCollection { get; }

		/// <summary>
		/// Gets the ANSI 50/51 protection function.
		/// </summary>
		IProtectionFunction Ansi5051ProtectionFunction { get; }
	}
}
