namespace JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.NetherlandsNen 
{
	using System;
	using System.Security.Permissions;
	using System.Resources;
	using JaldeMex.CustomerSoftware.Kernel.NCover;
	
	using JaldeMex.CustomerSoftware.Kernel.Logging;
	using JaldeMex.CustomerSoftware.Kernel.Mathematics;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec;
	
	/// <summary>
	/// Adds no members, so the Dutch calculation is identical to the European one, including its
	/// ban on zig-zag input with wye output.
	/// </summary>
	[Serializable]
	[CoverageExclude]
	public class ElectricalCalculationFactory : JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation.Utilities.EuropeCenelec.ElectricalCalculationFactory 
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
