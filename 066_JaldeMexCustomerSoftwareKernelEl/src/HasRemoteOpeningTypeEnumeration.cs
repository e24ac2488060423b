namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Remote opening choices.
	/// </summary>
	public enum HasRemoteOpeningTypeEnumeration
	{
		/// <summary>
		/// No preference.
		/// </summary>
		Any,

		/// <summary>
		/// With remote opening.
		/// </summary>
		Yes,

		/// <summary>
		/// Without remote opening.
		/// </summary>
		No,
		HasRemoteInsulation,
		NotSelected,
	}
}
