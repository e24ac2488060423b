namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Constant symbols of a thermal magnetic equation.
	/// </summary>
	public enum ThermalMagneticEquationConstantSymbol
	{
		/// <summary>
		/// Constant A.
		/// </summary>
		A,

		/// <summary>
		/// Constant B.
		/// </summary>
		B,

		/// <summary>
		/// Constant C.
		/// </summary>
		C,

		/// <summary>
		/// The rating.
		/// </summary>
		Rating,

		/// <summary>
		/// The minimum.
		/// </summary>
		Min,

		/// <summary>
		/// The maximum.
		/// </summary>
		Max,
		Isd,
		Ir2,
		IMagMin,
	}
}
