namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec 
{
	using System;
	using System.Security.Permissions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec;
	using JaldeMex.CustomerSoftware.Kernel.Notifying;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

	/// <summary>
	/// Adds no members of its own, so every impedance rule comes from the IEC factory it derives
	/// from. The French and Dutch factories derive from this one and inherit that behaviour unless
	/// they override it.
	/// </summary>
	[Serializable]
	public class ElectricalCalculationFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec.ElectricalCalculationFactory 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElectricalCalculationFactory"/> class.
		/// </summary>
		protected ElectricalCalculationFactory()
			: base()
		{
		}
	}
}
