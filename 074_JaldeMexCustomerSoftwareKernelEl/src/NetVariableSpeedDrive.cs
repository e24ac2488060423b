/*
 * Models a variable speed drive as an interconnection in the electrical topology. Its shadowing
 * properties return the base component and sizing result as drive-specific types, and the factory
 * methods create the matching sizing and display results. A controller passes in sizing results,
 * which are stored and then applied to the drive. Power-demand propagation resets motor demand on
 * the drive and its input terminals.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	[Serializable]
	public class NetVariableSpeedDrive : Interconnection, ISizingResultManagedByController, IHasResult
	{
		public NetVariableSpeedDrive(JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalComponent electricalComponentItem, FunctionalBlock block, ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
			: base(electricalComponentItem, block, theElectricalNetworkComponentType)
		{
		}

		/// <summary>
		/// Uses as, so this yields null when the base holds a component of another type.
		/// </summary>
		public new JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.VariableSpeedDrive ElectricalComponent
		{
			get
			{
				return base.ElectricalComponent as JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.VariableSpeedDrive;
			}
			set
			{
				base.ElectricalComponent = value;
			}
		}

		public new ElectricalSolution.Solutions.VariableSpeedDriveSizingResult SizingResult
		{
			get
			{
				return base.SizingResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.VariableSpeedDriveSizingResult;
			}
			set
			{
				base.SizingResult = value;
			}
		}

		public override JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.ComponentSizingResult CreateNewSizingResult()
		{
			return new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.VariableSpeedDriveSizingResult();
		}

		/// <summary>
		/// Always true.
		/// </summary>
		public bool ISizingResultManagedByController
		{
			get
			{
				return true;
			}
		}

		public void UpdateNetComponentSizingResult(JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.ComponentSizingResult theSizingResult)
		{
			// The explicit cast throws for any other sizing-result type. The result is stored
			// first because the next line reads it back through the property.
			SizingResult = (JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.VariableSpeedDriveSizingResult)theSizingResult;
			SizingResult.CurrentSolution.UpdateComponentWithSolution(ElectricalComponent);
		}

		/// <summary>
		/// The base runs first, but its result only picks the return value. If it is empty, that
		/// empty list is returned; otherwise the input terminals with a non-null mode entry are
		/// returned. The zeroing below happens in both cases.
		/// </summary>
		protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
		{
			List<Terminal> list = new List<Terminal>(AllTerminals.Count);
			List<Terminal> base_list = base.DoPropagatePowerDemand(theExploitationModeId, theTerminal);
			foreach (JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Terminal tmp in AllTerminals.Values)
			{
				if (tmp.Type != JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.TerminalType.Input) continue;

				ExploitationElectricalNetworkComponent exploitationElectricalComponent = ExploitationElectricalComponentDictionary[theExploitationModeId];
				if( exploitationElectricalComponent != null )
				{
					exploitationElectricalComponent.ThreePhaseElectricalMotorPowerDemand = JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower.Zero;
                    tmp.ExploitationTerminalDictionary[theExploitationModeId].ThreePhaseElectricalMotorPowerDemand = JaldeMex.CustomerSoftware.Kernel.Mathematics.ThreePhasesElectricalPower.Zero;
					list.Add(tmp);
				}
			}

			if(base_list.Count == 0)
			{
				return base_list;
			}

			return list;
		}

		protected override Kernel.ElectricalSolution.DisplayResults.DisplayResult CreateDisplayResult()
		{
			return JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities.DisplayResultFactory.Instance.CreateVariableSpeedDriveDisplayResult();
		}
	}
}
