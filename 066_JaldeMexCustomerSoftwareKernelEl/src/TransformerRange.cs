namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Transformer ranges.
	/// </summary>
	public enum TransformerRange
	{
		/// <summary>
		/// Any range.
		/// </summary>
		Any,

		/// <summary>
		/// Minera range.
		/// </summary>
		Minera,

		/// <summary>
		/// Trihal range.
		/// </summary>
		Trihal,

		/// <summary>
		/// Vegeta range.
		/// </summary>
		Vegeta,

		/// <summary>
		/// AusGMX range.
		/// </summary>
		AusGMX,

		/// <summary>
		/// AusKPX range.
		/// </summary>
		AusKPX
	}
}
