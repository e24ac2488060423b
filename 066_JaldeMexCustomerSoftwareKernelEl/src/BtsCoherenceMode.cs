namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Coherence mode of a BTS.
	/// </summary>
	public enum BtsCoherenceMode
	{
		/// <summary>
		/// Values given by the user.
		/// </summary>
		User,

		/// <summary>
		/// Values taken from the database.
		/// </summary>
		Database,
		BySize,
	}
}
