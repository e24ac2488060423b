using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using NASDATA = JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
	/// <summary>
	/// Network Busbar
	/// </summary>
	[Serializable()]
	public class NetBusbar : Distribution, IDistribution, IEnclosedIntoBoxComponent, IIdentifiable, IDefaultBoxComponentOwner, ISwitchCoordinatorOwner, ICouplable, IIsInCoupling
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="electricalComponentItem">electrical item busbar</param>
		/// <param name="block">Functional Block</param>
		public NetBusbar( Busbar electricalComponentItem, FunctionalBlock block) : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetBusbar)
		{
			// Every busbar starts with an Inverter-type coordinator on its input; OwnedCoordinator
			// can replace it later.
			this.inputCoordinator = new SwitchCoordinator(CoordinatorType.Inverter);
		}

		/// <summary>
		/// Get or set the Busbar 
		/// </summary>
		public Busbar ElectricalComponent
		{
			get { return base.ElectricalComponent as Busbar; }
			set { base.ElectricalComponent = value; }
		}

		private IBoxComponent boxComponentProperty;

		/// <summary>
		/// Get or set the Box component associated to the busbar
		/// </summary>
		/// <value>Box component</value>
		public IBoxComponent BoxComponent
		{
			get
			{
				return this.boxComponentProperty;
			}
			set
			{
				this.boxComponentProperty = value;
			}
		}

		/// <summary>
		/// Create the display result associated to this type of electrical network component
		/// </summary>
		/// <returns>Display result</returns>
		/// <exception cref="">no</exception>
		protected override DisplayResult CreateDisplayResult()
		{
			BusbarDisplayResult DisplayResult = DisplayResultFactory.Instance.CreateBusbarDisplayResult();
			// Busbar results allow neither manual nor alternate choice, unlike BTS results.
			DisplayResult.IsManualOrAlternateChoiceManaged = false;
			DisplayResult.IsManualChoiceEnabled = false;
			return DisplayResult;
		}

		private IBoxComponent defaultBoxComponentProperty;

		/// <summary>
		/// Get or set the default box component
		/// </summary>
		/// <value>The box</value>
		/// <returns>Get the default box component</returns>
		public IBoxComponent DefaultBoxComponent
		{
			get
			{
				return this.defaultBoxComponentProperty;
			}
			set
			{
				this.defaultBoxComponentProperty = value;
			}
		}

		private ISwitchCoordinator inputCoordinator;

		/// <summary>
		/// Get the switch coordinator associate to the Busbar
		/// </summary>
		public ISwitchCoordinator OwnedCoordinator
		{
			get
			{
				return this.inputCoordinator;
			}
			set
			{
				this.inputCoordinator = value;
			}
		}

		protected override List<Terminal> DoPropagateSEA(Terminal theTerminal)
		{
			List<Terminal> listTerminalForPropagation = new List<Terminal>();
			if (this.ElectricalComponent != null)
			{
				NASDATA.SystemEarthingArrangementEnumeration sea;
				// Enum.Parse throws when the stored earthing text does not name a
				// SystemEarthingArrangementEnumeration value.
				sea = (JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration)System.Enum.Parse(typeof(NASDATA.SystemEarthingArrangementEnumeration), this.ElectricalComponent.SystemEarthingArrangement.Value);

				// A null terminal means propagation starts at this busbar, so the busbar's own
				// arrangement is pushed to all its terminals.
				if (theTerminal == null)
				{
					listTerminalForPropagation = UpdateTerminalsFromComponentSEA();
				}
				else if (sea != theTerminal.SEA)
				{
					// When the incoming arrangement differs, the busbar normally adopts the
					// terminal's arrangement and then pushes it to its other terminals.
					bool skipUpdateSEA = false;
					if (theTerminal.SEA == JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration.Unknown)
					{
						//Some MV block do not propagate if the BT is disconnected.
						//If there is a known SEA upstream we must rather take that SEA to remain connected
						//Because of incomplete propagation process the test has to be done on this side
						if (Propagate.FindUpstreamSourceSEA(theTerminal) != NASDATA.SystemEarthingArrangementEnumeration.Unknown)
						{
							skipUpdateSEA = true;
						}
					}
					// The component value is written before the terminals are updated, because
					// UpdateTerminalsFromComponentSEA reads it back.
					if (!skipUpdateSEA)
					{
						this.ElectricalComponent.SystemEarthingArrangement.Value = theTerminal.SEA.ToString();
						listTerminalForPropagation = UpdateTerminalsFromComponentSEA();
					}
				}
			}
			// An empty list is returned when nothing changed or there is no component, so
			// propagation stops here.
			return listTerminalForPropagation;
		}

		private List<Terminal> UpdateTerminalsFromComponentSEA()
		{
			NASDATA.SystemEarthingArrangementEnumeration sea;
			sea = (JaldeMex.CustomerSoftware.Kernel.ElectricalResources.SystemEarthingArrangementEnumeration)System.Enum.Parse(typeof(NASDATA.SystemEarthingArrangementEnumeration), this.ElectricalComponent.SystemEarthingArrangement.Value);

			List<Terminal> listTerminalForPropagation = new List<Terminal>();

			foreach (Terminal terminal in this.AllTerminals.Values)
			{
				// Only terminals that actually change are returned, which keeps propagation from
				// revisiting unchanged terminals and looping.
				if (terminal.SEA != sea)
				{
					terminal.SEA = sea;
					listTerminalForPropagation.Add(terminal);
				}
			}
			return listTerminalForPropagation;
		}

		/// <summary>
		/// Create the component network
		/// </summary>
		/// <returns>network component</returns>
		/// <exception cref="">no</exception>
		protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
		{
			return new ExploitationNetBusbar(this, exploitationModeId);
		}

		/// <summary>
		/// Method to APPLY KS on NODE with propagation
		/// </summary>
		/// <param name="theExploitationModeId">current exploitation mode</param>
		/// <param name="theTerminal">Terminal on which the power has to be set</param>
		/// <returns>List of terminal for which the propagation has led to the definition of a new elements</returns>
		protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
		{
			//'For each Exploitation Mode, calculate the Ks to update the PDB by kS before recomputing
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationComponentWihtKs;
			// Ks is computed first, because the power demand is scaled by it.
			exploitationElectricalComponent.CalculateAutomaticKs();
			//Caclulate the powers
			exploitationElectricalComponent.CalculatePowerDemand();
			//Propagate the new power demand to terminals.
			return PropagateComponentPowerToTerminals(theExploitationModeId, exploitationElectricalComponent);
		}

		#region ICouplable Members

		public bool CanBeCoupled
		{
			get { return true; }
		}

		/// <summary>
		/// Derived from ParentCoupling; the setter deliberately ignores its value.
		/// </summary>
		public bool IsCoupled
		{
			get
			{
				return (this.ParentCoupling != null);
			}
			set
			{
			}
		}

		Dictionary<Guid, ICoupler> couplers;

		public Dictionary<Guid, ICoupler> Couplers
		{
			get
			{
				// Created on first access, so the getter never returns null.
				if (this.couplers == null)
				{
					this.couplers = new Dictionary<Guid, ICoupler>();
				}

				return this.couplers;
			}
		}

		private ICoupling parentCoupling;
		public ICoupling ParentCoupling
		{
			get
			{
				return this.parentCoupling;
			}
			set
			{
				this.parentCoupling = value;
			}
		}

		public int NumberOfFeedingSource(Guid exploitationModeId)
		{
			int number = 0;
			foreach (Terminal terminal in this.AllTerminals.Values)
			{
				// Counts only input terminals whose opposite end belongs to a SourceBlock and
				// whose switch is closed in this mode; open or unconnected inputs add nothing.
				if (terminal.Type == TerminalType.Input)
				{
					if (null != terminal.ConnectedConnection)
					{
						Terminal inTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
						if (inTerminal != null)
						{
							if (inTerminal.OwnerFunctionalBlock is FunctionalBlocks.SourceBlock)
							{
								// Assumes the opposite terminal's owner implements
								// ISwitchCoordinated; otherwise the null result of the cast throws
								// here.
								if ((inTerminal.OwnerComponent as ISwitchCoordinated).IsClosed(exploitationModeId))
								{
									number++;
								}
							}
						}
					}
				}
			}
			return number;
		}


		#endregion

		#region IIsInCoupling Members

		public bool IsInCoupling
		{
			get
			{
				return this.parentCoupling != null;
			}
			set
			{
			}
		}

		#endregion

		public ElectricalDemands ComputeDemands(Guid exploitationModeId, bool withCoupledOutput)
		{
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationComponentWihtKs;
			// Ks is refreshed first so the demands reflect the current mode.
			exploitationElectricalComponent.CalculateAutomaticKs();
			return exploitationElectricalComponent.ComputeElectricalDemands(withCoupledOutput);
		}

		public ElectricalSources ComputeCurrentSourceDemands(Guid exploitationModeId, bool withCoupledOutput)
		{
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationComponentWihtKs;
			return exploitationElectricalComponent.ComputeSourceCurrent();
		}

		public ThreePhasesElectricalPower GetPowerDemand(Guid exploitationModeId)
		{
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationComponentWihtKs;
			return exploitationElectricalComponent.ThreePhaseElectricalPowerDemand;
		}
		public ThreePhasesElectricalPower GetMotorPowerDemand(Guid exploitationModeId)
		{
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationComponentWihtKs;
			return exploitationElectricalComponent.ThreePhaseElectricalMotorPowerDemand;

		}

		public ThreePhasesCurrent GetCurrentDemand(Guid exploitationModeId)
		{
			ExploitationComponentWihtKs exploitationElectricalComponent = this.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationComponentWihtKs;
			return exploitationElectricalComponent.ThreePhasesCurrentDemand;
		}

		public PolarityEnumeration UncoupledPolarity
		{
			get
			{
				// Parses the stored polarity text, so an unknown name throws, then resolves it
				// with the coupling ignored.
				return GetCurrentPolarity((PolarityEnumeration)System.Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value), true);
			}
		}

		public void ModifyForKernelProjectDevVersion0X25Compatibity()
		{
			if (this.ElectricalComponent != null)
			{
				ElectricalComponent.ModifyForKernelProjectDevVersion0X25Compatibity(this.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.ReactivePowerForCompensationThreshold.Value);
			}
		}
		
		/// <summary>
		/// To determine if the busbar is primary (that is connected to source or upstream through an another LV TX or not connected to another TX)
		/// </summary>
		/// <returns>True if it is primary busbar. Else False</returns>
		public override bool IsPrimaryBusbar()
		{
			// Primary when an input is fed directly by a SourceBlock.
			bool isPrimary = false;
			foreach (Terminal terminal in this.AllTerminals.Values)
			{
				if (terminal.Type == TerminalType.Input)
				{
					if (null != terminal.ConnectedConnection)
					{
						if (terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock is FunctionalBlocks.SourceBlock)
						{
							isPrimary = true;
							break;
						}
						// Behind an LV transformer or a UPS, the busbar is primary only when some
						// upstream non-source component changes SEA or Vr between its input and
						// output.
						if (terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.isLVTransformerBlock() || terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerFunctionalBlock.IsConnectedDownstreamOfAnUps())
						{
							NetworkScanResult scanResult = null;
							// The scan starts from the first input terminal, which may differ from
							// the terminal being tested in this loop.
							scanResult = Propagate.GetFirstVoltageSource(this.OwnerElectricalNetwork, this.AllTerminals.GetFirstTerminal(TerminalType.Input), NetworkLookDirectionEnumeration.Upstream);
							if (scanResult.ElectricalNetworkComponentDictionary.Count != 0)
							{
								foreach (ElectricalNetworkComponent electricalNetworkComponent in scanResult.ElectricalNetworkComponentDictionary.Values)
								{
									if (!(electricalNetworkComponent.OwnerFunctionalBlock is FunctionalBlocks.SourceBlock))
									{
										Terminal inputTerminal = electricalNetworkComponent.AllTerminals.GetFirstTerminal(TerminalType.Input);
										Terminal outputTerminal = electricalNetworkComponent.AllTerminals.GetFirstTerminal(TerminalType.Output);
										if (inputTerminal != null && outputTerminal != null)
										{
											if (inputTerminal.SEA != outputTerminal.SEA || inputTerminal.Vr != outputTerminal.Vr)
											{
												isPrimary = true;
												break;
											}
										}
										// This resets the flag for each non-source component
										// examined, so only a change of SEA or Vr, which breaks
										// out first, can leave it true.
										isPrimary = false;
									}
								}
							}
						}
					}
				}
			}

			return isPrimary;
		}
	}
}
