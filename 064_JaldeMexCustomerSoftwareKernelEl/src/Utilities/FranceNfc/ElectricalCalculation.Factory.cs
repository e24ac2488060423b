namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.FranceNfc 
{
	using System;
	using System.Security.Permissions;
	using System.Resources;

	using JaldeMex.CustomerSoftware.Kernel.Logging;
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec;
	
	[Serializable]
	public class ElectricalCalculationFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElectricalCalculationFactory"/> class.
		/// </summary>
		protected ElectricalCalculationFactory()
			: base()
		{
		}
		
		/// <summary>
		/// The French factory swaps in the NFC selector, which has its own transformer rules and
		/// ignores the protection delay flag.
		/// </summary>
		public override ImpedanceSelector CreateImpedanceSelector()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Nfc15500.Utilities.ImpedanceSelector();
		}

	}
}
