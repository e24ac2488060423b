using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Behaviour comes entirely from MicrologicStr2ProtectionFunction.
	/// </summary>
	[Serializable]
	public class Electronic2ProtectionFunction : MicrologicStr2ProtectionFunction
	{
		#region Constructors

		public Electronic2ProtectionFunction()
		{ }

		#endregion
	}
}
