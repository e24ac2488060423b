namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Breaking visibility choices.
	/// </summary>
	public enum BreakingVisibilityTypeEnumeration
	{
		/// <summary>
		/// No preference.
		/// </summary>
		Any,

		/// <summary>
		/// Visible breaking.
		/// </summary>
		Yes,

		/// <summary>
		/// No visible breaking.
		/// </summary>
		No,
		BreakingIsVisible,
		NotSelected,
	}
}
