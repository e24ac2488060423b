namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
	/// <summary>
	/// Kinds of short circuit.
	/// </summary>
	public enum ShortCircuitType
	{
		/// <summary>
		/// Three phases.
		/// </summary>
		ThreePhases,

		/// <summary>
		/// Two phases.
		/// </summary>
		TwoPhases,

		/// <summary>
		/// One phase to neutral.
		/// </summary>
		OnePhaseNeutral,

		/// <summary>
		/// One phase to PE.
		/// </summary>
		OnePhasePE
	}
}
