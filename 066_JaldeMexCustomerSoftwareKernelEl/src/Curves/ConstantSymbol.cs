namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Constant symbols of a curve.
	/// </summary>
	public enum ConstantSymbol
	{
		/// <summary>
		/// Constant Kad.
		/// </summary>
		Kad,

		/// <summary>
		/// Constant Ta.
		/// </summary>
		Ta,

		/// <summary>
		/// Constant Kb.
		/// </summary>
		Kb,

		/// <summary>
		/// Constant Kc.
		/// </summary>
		Kc,

		/// <summary>
		/// Constant Alpha.
		/// </summary>
		Alpha,

		/// <summary>
		/// Constant Tcnst.
		/// </summary>
		Tcnst,

		/// <summary>
		/// Constant KT.
		/// </summary>
		KT
	}
}
