#region Namespaces references
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
#endregion

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions
{
	/// <summary>
	/// Transformer solution record. Applying it to a component does nothing, because
	/// UpdateComponentWithSolution is empty.
	/// </summary>
	[Serializable]
	public class LVLVTransformerSolution : Solution
	{
		public int Sr { get; set; }

		public double Vr { get; set; }

		public double Ik1 { get; set; }

		public double Ik2 { get; set; }

		public double Ik3 { get; set; }

		public int VrInput { get; set; }

		public double UrOutputNoLoad { get; set; }

		public double UkrT { get; set; }

		public double PkrT { get; set; }

		public string ConnectionInputSolution { get; set; }

		public string ConnectionOutputSolution { get; set; }

		public string Range { get; set; }

		public double Qtr0 { get; set; }

		public string Insulation { get; set; }

		public string LossesType { get; set; }

		public double Uit0 { get; set; }

		public double Z1 { get; set; }

		public double R1 { get; set; }

		public double X1 { get; set; }

		public int DataBaseId { get; set; }

		public override void UpdateComponentWithSolution(ElectricalComponent electricalComponent)
		{
		}
	}


	[Serializable]
	public class LVLVTransformerSizingResult : ComponentSizingResult
	{
		public LVLVTransformerSolution CurrentSolution
		{
			get
			{
				return base.CurrentSolution as LVLVTransformerSolution;
			}
			set
			{
				base.CurrentSolution = value;
			}
		}

		/// <summary>
		/// Only Ukr is copied, and it is taken from the component rather than from the solution.
		/// The solution must still be present, and both types must match, for the copy to happen.
		/// </summary>
		public override void UpdateDisplayedValue(DisplayResult displayResult, ElectricalComponent component, System.Collections.Generic.Dictionary<Guid, Mathematics.ThreePhasesCurrent> threePhaseCurrentDemandExploitationModeDictionary, ElectricalResources.Neutral.PhaseConnectionEnumeration componentPhaseConnection)
		{
			if (CurrentSolution != null)
			{
				var displayWithMainBreaker = displayResult as LVLVTransformerDisplayResult;
				if (displayWithMainBreaker != null)
				{
					var lvLvTransformer = component as LVLVPowerTransformer;
					if (lvLvTransformer != null)
					{
						displayWithMainBreaker.Ukr.Value = lvLvTransformer.Ukr.Value;
					}
				}

			}

			// Runs whether or not the display result or component types matched.
			base.UpdateDisplayedValue(displayResult, component, threePhaseCurrentDemandExploitationModeDictionary, componentPhaseConnection);
		}
	}
} 
