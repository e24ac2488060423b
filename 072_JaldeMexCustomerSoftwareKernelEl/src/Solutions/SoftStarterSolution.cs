using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral
{
	[Serializable]
	public class SoftStarterSolution: Solution
	{
		#region PrimitiveMember
		private int _softStarterDatabaseID;
		private String _designation;
		#endregion

		public int SoftStarterDatabaseId
		{
			get
			{
				return _softStarterDatabaseID;
			}

			set
			{
				_softStarterDatabaseID = value;
			}
		}

		public String Designation
		{
			get
			{
				return _designation;
			}

			set
			{
				_designation = value;
			}
		}

        public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
        {
        }
	}
}
