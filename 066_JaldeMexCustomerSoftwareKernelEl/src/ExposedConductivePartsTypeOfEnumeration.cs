namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Kinds of exposed conductive parts.
	/// </summary>
	public enum ExposedConductivePartsTypeOfEnumeration
	{
		/// <summary>
		/// Interconnected exposed conductive parts.
		/// </summary>
		Interconnected,

		/// <summary>
		/// Distinct exposed conductive parts.
		/// </summary>
		Distinct
	}
}
