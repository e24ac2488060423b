using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves
{
	/// <summary>
	/// Behaviour comes entirely from MicrologicStr3ProtectionFunction.
	/// </summary>
	[Serializable]
	public class Electronic3ProtectionFunction : MicrologicStr3ProtectionFunction
	{
		#region Constructors

		public Electronic3ProtectionFunction()
		{ }

		#endregion
	}
}
