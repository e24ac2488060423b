namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.InternationalIec 
{
	using System;
	using System.Security.Permissions;
	using System.Resources;

	using JaldeMex.CustomerSoftware.Kernel.Logging;
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;
	
	[Serializable]
	public class ElectricalCalculationFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.ElectricalCalculationFactory 
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ElectricalCalculationFactory"/> class.
		/// </summary>
		protected ElectricalCalculationFactory()
			: base()
		{
		}
		#region Methods
		
		/// <summary>
		/// The international factory also returns the CENELEC selector, so the European factory
		/// inherits that selector unchanged.
		/// </summary>
		public override ImpedanceSelector CreateImpedanceSelector()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Cenelec.Utilities.ImpedanceSelector();
		}
		#endregion
	}
}
