using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Switch = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Switch;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
	/// <inheritdoc />
	[Serializable]
	public class InterconnectionBlock : FunctionalBlock, IInterconnection, ISwitchCoordinatorOwner, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear, IHasSecondLVSwitchgear
	{
		private Terminal _FirstTerminal;
		private Terminal _SecondTerminal;
		private Interconnection innerFirstSwitchGear;
		private Interconnection innerFirstWiringSystem;
		private Interconnection innerSecondWiringSystem;
		private Interconnection innerSwitch;
		private Interconnection innerSecondSwitchGear;
		private ISwitchCoordinator internalSwitchCoordinator;
		private static Interconnection innerFirstSwitchGearToReuse;
		private static Interconnection innerSwitchToReuse;
		private static Interconnection innerSecondSwitchGearToReuse;

		public InterconnectionBlock(WiringSystemChoice firstWiringSystemChoice) : base(firstWiringSystemChoice)
		{
			internalSwitchCoordinator = new SwitchCoordinator(CoordinatorType.NoEffect);
		}

		/// <summary>
		/// Applies the same NoProtection removal to the second switchgear, whether it is a circuit
		/// breaker or a fuse combination unit. If NoProtection is not in the list, the choices stay
		/// untouched.
		/// </summary>
		public override void SetNoprotectionForSecondarySwitchgear()
		{
			if (this.SecondLVSwitchgearItem != null)
			{
				if (SecondLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
				{
					var circuitBreaker = SecondLVSwitchgearItem as NetCircuitBreaker;
					if (circuitBreaker != null)
					{
						if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()))
						{
							var currentValue = circuitBreaker.ElectricalComponent.ComponentChangeChoice.Value;
							var list = new List<string>();
							if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
							{
								list.Add(SwitchgearChoice.CircuitBreaker.ToString());
							}
							if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.FuseCombination.ToString()))
							{
								list.Add(SwitchgearChoice.FuseCombination.ToString());
							}
							circuitBreaker.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(list, currentValue);
						}
					}
				}
				if (SecondLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
				{
					var unit = SecondLVSwitchgearItem as NetFuseCombinationUnit;
					if (unit != null)
					{
						if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()))
						{
							var currentValue = unit.ElectricalComponent.ComponentChangeChoice.Value;
							var list = new List<string>();
							if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
							{
								list.Add(SwitchgearChoice.CircuitBreaker.ToString());
							}
							if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.FuseCombination.ToString()))
							{
								list.Add(SwitchgearChoice.FuseCombination.ToString());
							}
							unit.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(list, currentValue);
						}
					}
				}
			}
		}
		/// <summary>
		/// Reload restores the full choice list of the first switchgear, which brings NoProtection
		/// back if a removal had taken it out.
		/// </summary>
		public void AddNoProtectionToInterConnectionBlock()
		{
			if (this.FirstLVSwitchgearItem != null)
			{
				if (FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
				{
					var circuitBreaker = FirstLVSwitchgearItem as NetCircuitBreaker;
					if (circuitBreaker != null)
					{
						circuitBreaker.ElectricalComponent.ComponentChangeChoice.Reload();
					}
				}
				if (FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
				{
					var unit = FirstLVSwitchgearItem as NetFuseCombinationUnit;
					if (unit != null)
					{
						unit.ElectricalComponent.ComponentChangeChoice.Reload();
					}
				}
			}
		}
		/// <summary>
		/// Removes NoProtection from the authorized choices of a circuit breaker. CircuitBreaker
		/// and FuseCombination stay only if they were already allowed, and the current value is
		/// passed back so that it can be kept.
		/// </summary>
		private void RemoveFromTopCB(Interconnection topCB)
		{
			var circuitBreaker = topCB as NetCircuitBreaker;
			if (circuitBreaker != null)
			{
				if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()) || circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
				{
					var currentValue = circuitBreaker.ElectricalComponent.ComponentChangeChoice.Value;
					var list = new List<string>();
					if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
					{
						list.Add(SwitchgearChoice.CircuitBreaker.ToString());
					}
					if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.FuseCombination.ToString()))
					{
						list.Add(SwitchgearChoice.FuseCombination.ToString());
					}
					if (circuitBreaker.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
					{
						list.Add(SwitchgearChoice.Fuse.ToString());
					}
					circuitBreaker.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(list, currentValue);
				}
			}
		}
		/// <summary>
		/// Acts only when the owning block holds exactly two circuit breakers, and then uses the
		/// last one in the order of the component dictionary values. With any other count, nothing
		/// changes.
		/// </summary>
		private void RemoveFromBottomCB(Interconnection topCB)
		{
			var cbList = topCB.OwnerFunctionalBlock.ElectricalComponents.Values.ToList().Where(x => x is NetCircuitBreaker).ToList();
			if (cbList.Count != 2)
				return;
			ElectricalNetworkComponent network = cbList.Last();
			if (network == null || network.ElectricalNetworkComponentType != ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
				return;
			if (network.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()))
			{
				string currentValue = network.ElectricalComponent.ComponentChangeChoice.Value;
				var list = new List<string>();
				if (network.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
				{
					list.Add(SwitchgearChoice.CircuitBreaker.ToString());
				}
				if (network.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.FuseCombination.ToString()))
				{
					list.Add(SwitchgearChoice.FuseCombination.ToString());
				}
				network.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(list, currentValue);
			}
		}
		/// <summary>
		/// When the upstream side is a UPS, the first switchgear keeps NoProtection. Otherwise,
		/// NoProtection is removed for either a breaker or a fuse unit.
		/// </summary>
		public void RemoveNoProtectionToInterConnectionBlock(bool bUpstreamIsUps)
		{
			if (this.FirstLVSwitchgearItem != null)
			{
				if (FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
				{
					var topCB = this.FirstLVSwitchgearItem;
					if (!bUpstreamIsUps)
						RemoveFromTopCB(topCB);
				}
				if (FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
				{
					// Returning here also skips nothing else, because this is the last check in
					// the method.
					if (bUpstreamIsUps)
						return;

					var unit = FirstLVSwitchgearItem as NetFuseCombinationUnit;
					if (unit != null)
					{
						if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.NoProtection.ToString()) || unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.None.ToString()))
						{
							var currentValue = unit.ElectricalComponent.ComponentChangeChoice.Value;
							var list = new List<string>();
							if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.CircuitBreaker.ToString()))
							{
								list.Add(SwitchgearChoice.CircuitBreaker.ToString());
							}
							if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.FuseCombination.ToString()))
							{
								list.Add(SwitchgearChoice.FuseCombination.ToString());
							}
							if (unit.ElectricalComponent.ComponentChangeChoice.ValueList.ContainsKey(SwitchgearChoice.Fuse.ToString()))
							{
								list.Add(SwitchgearChoice.Fuse.ToString());
							}
							unit.ElectricalComponent.ComponentChangeChoice.UpdateAuthorizedValues(list, currentValue);
						}
					}
				}
			}
		}

		#region creator
		/// <summary>
		/// Factory order matters: each Change call disconnects and reconnects the whole chain, so
		/// the block type is set last and UpdateChangeComponentIsapplicable runs only after every
		/// component exists, since it reads the block type and the final components.
		/// </summary>
		public static InterconnectionBlock CreateInterconnectionBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchChoice secondSwitchgearChoice, FunctionalBlockTypeEnumeration functionalBlockType)
		{
			var interconnectionBlock = new InterconnectionBlock(firstWiringSystemChoice);
			FunctionalBlock.ChangeFirstSwitchgearType(interconnectionBlock, null, firstSwitchgearChoice);
			FunctionalBlock.ChangeFirstWiringSystemType(interconnectionBlock, null, firstWiringSystemChoice);
			interconnectionBlock.ChangeSwitchType(secondSwitchgearChoice);
			interconnectionBlock.BlockType = functionalBlockType;
			interconnectionBlock.UpdateChangeComponentIsapplicable();
			return interconnectionBlock;
		}
		public static InterconnectionBlock CreateInterconnectionBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, WiringSystemChoice secondWiringSystemChoice, FunctionalBlockTypeEnumeration functionalBlockType)
		{
			var interconnectionBlock = new InterconnectionBlock(firstWiringSystemChoice);
			FunctionalBlock.ChangeFirstSwitchgearType(interconnectionBlock, null, firstSwitchgearChoice);
			FunctionalBlock.ChangeFirstWiringSystemType(interconnectionBlock, null, firstWiringSystemChoice);
			interconnectionBlock.ChangeSecondWiringSystemType(secondWiringSystemChoice);
			interconnectionBlock.BlockType = functionalBlockType;
			interconnectionBlock.UpdateChangeComponentIsapplicable();
			return interconnectionBlock;
		}
		public static InterconnectionBlock CreateInterconnectionBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchgearChoice secondSwitchgearChoice, FunctionalBlockTypeEnumeration functionalBlockType)
		{
			var interconnectionBlock = new InterconnectionBlock(firstWiringSystemChoice);
			FunctionalBlock.ChangeFirstSwitchgearType(interconnectionBlock, null, firstSwitchgearChoice);
			FunctionalBlock.ChangeFirstWiringSystemType(interconnectionBlock, null, firstWiringSystemChoice);
			interconnectionBlock.ChangeSecondSwitchgearType(secondSwitchgearChoice);
			interconnectionBlock.BlockType = functionalBlockType;
			interconnectionBlock.UpdateChangeComponentIsapplicable();
			return interconnectionBlock;
		}

		public static InterconnectionBlock CreateInterconnectionBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchChoice secondSwitchgearChoice)
		{
			return CreateInterconnectionBlock(firstSwitchgearChoice, firstWiringSystemChoice, secondSwitchgearChoice, FunctionalBlockTypeEnumeration.UnknownBlockType);
		}
		public static InterconnectionBlock CreateInterconnectionBlock(SwitchgearChoice firstSwitchgearChoice, WiringSystemChoice firstWiringSystemChoice, SwitchgearChoice secondSwitchgearChoice)
		{
			return CreateInterconnectionBlock(firstSwitchgearChoice, firstWiringSystemChoice, secondSwitchgearChoice, FunctionalBlockTypeEnumeration.UnknownBlockType);
		}
		/// <summary>
		/// Create an interconnection block from an interconnection choice
		/// </summary>
		/// <param name="choice">interconnection Choice member</param>
		/// <returns></returns>
		public static InterconnectionBlock CreateInterconnectionBlock(InterconnectionChoice choice)
		{
			InterconnectionBlock block = null;
			switch (choice)
			{
				case InterconnectionChoice.CB_CBL:
					block = new InterconnectionBlock(WiringSystemChoice.NoWiringSystem);
					FunctionalBlock.ChangeFirstSwitchgearType(block, null, SwitchgearChoice.CircuitBreaker);
					break;
				case InterconnectionChoice.FUS_CBL:
					block = new InterconnectionBlock(WiringSystemChoice.NoWiringSystem);
					FunctionalBlock.ChangeFirstSwitchgearType(block, null, SwitchgearChoice.FuseCombination);
					break;
				case InterconnectionChoice.NoProtection_BTS:
					block = new InterconnectionBlock(WiringSystemChoice.NoWiringSystem);
					// The WiringSystem property is set as well as the first wiring component, so
					// the block records a bus duct even though the constructor received
					// NoWiringSystem.
					block.WiringSystem = WiringSystemChoice.BusDuct;
					FunctionalBlock.ChangeFirstWiringSystemType(block, null, WiringSystemChoice.BusDuct);
					break;
				case InterconnectionChoice.CB:
					block = new InterconnectionBlock(WiringSystemChoice.NoWiringSystem);
					block.ChangeSwitchType(SwitchChoice.Switch);
					break;
				case InterconnectionChoice.Fuse:
					throw new NotSupportedException();
			}
			if (block != null)
				block.UpdateChangeComponentIsapplicable();
			return block;
		}
		#endregion
		/// <summary>
		/// For the CB/cable/BTS and fuse/cable/BTS block types, the first wiring system type is
		/// locked. The applicability of both switchgear changes depends on the block type only.
		/// </summary>
		public override void UpdateChangeComponentIsapplicable()
		{
			if (BlockType != FunctionalBlockTypeEnumeration.CBCableBtsInterconnexionBlockType
				&& BlockType != FunctionalBlockTypeEnumeration.FuseCableBtsInterconnexionBlockType)
			{
				if (FirstLVWiringSystemItem != null)
					FirstLVWiringSystemItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
			}
			else
			{
				if (FirstLVWiringSystemItem != null)
					FirstLVWiringSystemItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = false;
			}
			if (FirstLVSwitchgearItem != null)
				FirstLVSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = IsCircuitBreakerChangeToFuseEnabled(BlockType);
			if (SecondSwitchgearItem != null)
				SecondSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = IsCircuitBreakerChangeToFuseEnabled(BlockType);
		}

		/// <inheritdoc />
		public override void ModifyForKernelProjectDevVersion0X2Compatibity()
		{
			UpdateChangeComponentIsapplicable();
		}

		#region Properties

		public Interconnection FirstSwitchgearItem
		{
			get
			{
				if (innerFirstSwitchGear != null)
					return innerFirstSwitchGear;
				return null;
			}
		}
		public Interconnection FirstLVSwitchgearItem
		{
			get { return innerFirstSwitchGear; }
			// The setter detaches the previous component before attaching the new one, so the
			// block never holds two first switchgears. It does not rewire terminals, so the caller
			// must reconnect.
			set
			{
				if (innerFirstSwitchGear != null)
					Remove(innerFirstSwitchGear);
				innerFirstSwitchGear = value;
				if (value != null)
					Add(value);
			}
		}
		public Interconnection SecondLVSwitchgearItem
		{
			get { return innerSecondSwitchGear; }
			set
			{
				if (innerSecondSwitchGear != null)
					Remove(innerSecondSwitchGear);
				innerSecondSwitchGear = value;
				if (value != null)
					Add(value);
			}
		}

		public Interconnection FirstLVWiringSystemItem
		{
			get { return innerFirstWiringSystem; }
			set
			{
				if (innerFirstWiringSystem != null)
					Remove(innerFirstWiringSystem);
				innerFirstWiringSystem = value;
				if (value != null)
					Add(value);
			}
		}
		public Interconnection SecondWiringSystemItem
		{
			get
			{
				if (innerSecondWiringSystem != null)
					return innerSecondWiringSystem;
				return null;
			}
		}
		public Interconnection SwitchItem
		{
			get
			{
				if (innerSwitch != null)
					return innerSwitch;
				return null;
			}
		}
		public Interconnection SecondSwitchgearItem
		{
			get
			{
				if (innerSecondSwitchGear != null)
					return innerSecondSwitchGear;
				return null;
			}
		}
		public override TerminalDictionary AllTerminals
		{
			get
			{
				// Both terminals must have been set by a ConnectAll on a non-empty block, or
				// reading Id throws.
				return new TerminalDictionary { { _FirstTerminal.Id, _FirstTerminal }, { _SecondTerminal.Id, _SecondTerminal } };
			}
		}
		public Terminal FirstTerminal
		{
			get { return _FirstTerminal; }
		}
		public Terminal SecondTerminal
		{
			get { return _SecondTerminal; }
		}
		#endregion

		#region component type changes
		/// <summary>
		/// Disconnect comes before Remove and Add before Connect, so no removed component keeps a
		/// terminal link and the coordinator is rebuilt from the final set of components.
		/// </summary>
		public void ChangeSwitchType(SwitchChoice choice)
		{
			DisconnectAll();

			if (innerSwitch != null)
			{
				Remove(innerSwitch);
			}
			switch (choice)
			{
				case SwitchChoice.Switch:
				case SwitchChoice.Disconnector:
				case SwitchChoice.LoadBreakSwitch:
					createOrReuseSwitchForSwitch();
					break;
				case SwitchChoice.CircuitBreaker:
					createOrReuseCircuitBreakerForSwitch();
					break;
				// NoDevice leaves the switch empty; ConnectAll then links the upstream parts
				// straight to the second switchgear where the chain allows.
				case SwitchChoice.NoDevice:
					innerSwitch = null;
					break;
			}

			if (innerSwitch != null)
			{
				Add(innerSwitch);
			}
			ConnectAll();
		}
		/// <summary>
		/// Takes the shared static reuse slot if it holds an object, and empties it so no other
		/// block can claim the same instance. The reused object is taken as it is, whatever its
		/// component type, and is re-owned by this block.
		/// </summary>
		private void createOrReuseSwitchForSwitch()
		{
			// This static slot is shared by every InterconnectionBlock, not kept per instance.
			if (innerSwitchToReuse == null)
			{
				var @switch = ElectricalComponentFactory.Instance.CreateSwitch();
				innerSwitch = new NetSwitch(@switch, this);
			}
			else
			{
				innerSwitch = innerSwitchToReuse;
				innerSwitch.OwnerFunctionalBlock = this;
				innerSwitchToReuse = null;
			}
		}
		private void createOrReuseCircuitBreakerForSwitch()
		{
			if (innerSwitchToReuse == null)
			{
				var cb = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
				innerSwitch = new NetCircuitBreaker(cb, this);
			}
			else
			{
				innerSwitch = innerSwitchToReuse;
				innerSwitch.OwnerFunctionalBlock = this;
				innerSwitchToReuse = null;
			}
		}
		public void ChangeFirstSwitchgearType(SwitchgearChoice choice)
		{
			DisconnectAll();

			if (innerFirstSwitchGear != null)
			{
				Remove(innerFirstSwitchGear);
			}
			switch (choice)
			{
				case SwitchgearChoice.CircuitBreaker:
					createOrReuseCircuitBreakerForFirstSwitchGear();
					break;
				case SwitchgearChoice.FuseCombination:
					createOrReuseFuseCombinationUnitForFirstSwitchGear();
					break;
				case SwitchgearChoice.NoDevice:
					innerFirstSwitchGear = null;
					break;
			}

			if (innerFirstSwitchGear != null)
			{
				Add(innerFirstSwitchGear);
			}
			ConnectAll();
		}
		/// <summary>
		/// Same reuse rule as the switch: one stored instance can be handed to one block only,
		/// after which the slot is null and a new breaker comes from the factory.
		/// </summary>
		private void createOrReuseCircuitBreakerForFirstSwitchGear()
		{
			if (innerFirstSwitchGearToReuse == null)
			{
				var cb = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
				innerFirstSwitchGear = new NetCircuitBreaker(cb, this);
			}
			else
			{
				innerFirstSwitchGear = innerFirstSwitchGearToReuse;
				innerFirstSwitchGear.OwnerFunctionalBlock = this;
				innerFirstSwitchGearToReuse = null;
			}
		}
		private void createOrReuseFuseCombinationUnitForFirstSwitchGear()
		{
			if (innerFirstSwitchGearToReuse == null)
			{
				var fcu = ElectricalComponentFactory.Instance.CreateFuseCombinationUnit();
				innerFirstSwitchGear = new NetFuseCombinationUnit(fcu, this);
			}
			else
			{
				innerFirstSwitchGear = innerFirstSwitchGearToReuse;
				innerFirstSwitchGear.OwnerFunctionalBlock = this;
				innerFirstSwitchGearToReuse = null;
			}
		}
		public void ChangeSecondSwitchgearType(SwitchgearChoice choice)
		{
			DisconnectAll();

			if (innerSecondSwitchGear != null)
			{
				Remove(innerSecondSwitchGear);
			}
			switch (choice)
			{
				case SwitchgearChoice.CircuitBreaker:
					createOrReuseCircuitBreakerForSecondSwitchGear();
					break;
				case SwitchgearChoice.Fuse:
				case SwitchgearChoice.FuseCombination:
					createOrReuseFuseCombinationUnitForSecondSwitchGear();
					break;
				case SwitchgearChoice.NoDevice:
					innerSecondSwitchGear = null;
					break;
			}
			if (innerSecondSwitchGear != null)
			{
				Add(innerSecondSwitchGear);
			}
			ConnectAll();

		}
		private void createOrReuseCircuitBreakerForSecondSwitchGear()
		{
			if (innerSecondSwitchGearToReuse == null)
			{
				var cb = ElectricalComponentFactory.Instance.CreateCircuitBreaker();
				innerSecondSwitchGear = new NetCircuitBreaker(cb, this);
			}
			else
			{
				innerSecondSwitchGear = innerSecondSwitchGearToReuse;
				innerSecondSwitchGear.OwnerFunctionalBlock = this;
				innerSecondSwitchGearToReuse = null;
			}
		}
		private void createOrReuseFuseCombinationUnitForSecondSwitchGear()
		{
			if (innerSecondSwitchGearToReuse == null)
			{
				var fcu = ElectricalComponentFactory.Instance.CreateFuseCombinationUnit();
				innerSecondSwitchGear = new NetFuseCombinationUnit(fcu, this);
			}
			else
			{
				innerSecondSwitchGear = innerSecondSwitchGearToReuse;
				innerSecondSwitchGear.OwnerFunctionalBlock = this;
				innerSecondSwitchGearToReuse = null;
			}
		}
		public void ChangeFirstWiringSystemType(WiringSystemChoice choice)
		{
			DisconnectAll();

			if (innerFirstWiringSystem != null)
			{
				Remove(innerFirstWiringSystem);
			}
			switch (choice)
			{
				case WiringSystemChoice.Cable:
					var cable = ElectricalComponentFactory.Instance.CreateCable();
					innerFirstWiringSystem = new NetCable(cable, this);
					break;
				case WiringSystemChoice.BusDuct:
					var bts = ElectricalComponentFactory.Instance.CreateBtsLink();
					innerFirstWiringSystem = new NetBts(bts, this);
					break;
				case WiringSystemChoice.NoWiringSystem:
					innerFirstWiringSystem = null;
					break;
				// Overhead lines are not modelled in this block and leave it with no first wiring
				// system, the same as NoWiringSystem.
				case WiringSystemChoice.OverheadLines:
					innerFirstWiringSystem = null;
					break;
			}

			if (innerFirstWiringSystem != null)
			{
				Add(innerFirstWiringSystem);
			}
			ConnectAll();
		}
		public void ChangeSecondWiringSystemType(WiringSystemChoice choice)
		{
			DisconnectAll();

			if (innerSecondWiringSystem != null)
			{
				Remove(innerSecondWiringSystem);
			}
			switch (choice)
			{
				case WiringSystemChoice.Cable:
					var cable = ElectricalComponentFactory.Instance.CreateCable();
					innerSecondWiringSystem = new NetCable(cable, this);
					break;
				case WiringSystemChoice.BusDuct:
					var bts = ElectricalComponentFactory.Instance.CreateBtsLink();
					innerSecondWiringSystem = new NetBts(bts, this);
					break;
				case WiringSystemChoice.NoWiringSystem:
					innerSecondWiringSystem = null;
					break;
				case WiringSystemChoice.OverheadLines:
					innerSecondWiringSystem = null;
					break;
			}

			if (innerSecondWiringSystem != null)
			{
				Add(innerSecondWiringSystem);
			}
			ConnectAll();
		}
		public void CreateNone()
		{
			RemoveBlocks();
		}
		/// <summary>
		/// Removes components without calling DisconnectAll, so terminal links and coordinator
		/// entries are left as they were.
		/// </summary>
		private void RemoveBlocks()
		{
			DeleteFirstSwitchgear();
			DeleteFirstWiring();
			DeleteSecondWiring();
			DeleteSwitch();
			DeleteSecondSwitchgear();
		}
		private void DeleteFirstSwitchgear()
		{
			if (FirstSwitchgearItem != null)
			{
				Remove(innerFirstSwitchGear);
				innerFirstSwitchGear = null;
			}
		}
		private void DeleteSecondSwitchgear()
		{
			if (SecondSwitchgearItem != null)
			{
				Remove(innerSecondSwitchGear);
				innerSecondSwitchGear = null;
			}
		}
		private void DeleteFirstWiring()
		{
			if (innerFirstWiringSystem != null)
			{
				Remove(innerFirstWiringSystem);
				innerFirstWiringSystem = null;
			}
		}
		private void DeleteSecondWiring()
		{
			if (innerSecondWiringSystem != null)
			{
				Remove(innerSecondWiringSystem);
				innerSecondWiringSystem = null;
			}
		}
		private void DeleteSwitch()
		{
			if (SwitchItem != null)
			{
				Remove(innerSwitch);
				innerSwitch = null;
			}
		}
		#endregion

		#region ISwitchCoordinatorOwner Members
		public ISwitchCoordinator OwnedCoordinator
		{
			get
			{
				return internalSwitchCoordinator;
			}
			set
			{
				internalSwitchCoordinator = value;
			}
		}
		#endregion

		#region private members

		/// <summary>
		///     Apply the effective terminals connection
		/// </summary>
		protected override void ConnectAll()
		{
			if (FirstSwitchgearItem != null)
			{
				if (FirstLVWiringSystemItem != null)
					Connect(FirstLVWiringSystemItem.FirstTerminal, FirstSwitchgearItem.SecondTerminal);
				else if (SwitchItem != null)
					Connect(SwitchItem.FirstTerminal, FirstSwitchgearItem.SecondTerminal);
			}
			if (FirstLVWiringSystemItem != null)
			{
				if (SecondWiringSystemItem != null)
					Connect(SecondWiringSystemItem.FirstTerminal, FirstLVWiringSystemItem.SecondTerminal);
				else if (SwitchItem != null)
					Connect(SwitchItem.FirstTerminal, FirstLVWiringSystemItem.SecondTerminal);
				else if (SecondSwitchgearItem != null)
					Connect(SecondSwitchgearItem.FirstTerminal, FirstLVWiringSystemItem.SecondTerminal);
			}
			if (SecondWiringSystemItem != null)
			{
				if (SwitchItem != null)
					Connect(SwitchItem.FirstTerminal, SecondWiringSystemItem.SecondTerminal);
				else if (SecondSwitchgearItem != null)
					Connect(SecondSwitchgearItem.FirstTerminal, SecondWiringSystemItem.SecondTerminal);
			}
			// Only one component is registered with the coordinator, chosen in the order second
			// switchgear, switch, first switchgear. DisconnectAll clears the coordinator, so this
			// runs once per reconnect and registrations do not pile up.
			if (SecondSwitchgearItem != null && SecondSwitchgearItem is ISwitchCoordinated)
			{
				internalSwitchCoordinator.AddSwitchCoordinated(SecondSwitchgearItem as ISwitchCoordinated);
			}
			else if (SwitchItem != null && SwitchItem is ISwitchCoordinated)
			{
				internalSwitchCoordinator.AddSwitchCoordinated(SwitchItem as ISwitchCoordinated);
			}
			else if (FirstSwitchgearItem != null && FirstSwitchgearItem is ISwitchCoordinated)
			{
				internalSwitchCoordinator.AddSwitchCoordinated(FirstSwitchgearItem as ISwitchCoordinated);
			}

			// The sorted list is invalidated before the block terminals are recomputed; otherwise
			// the terminals would come from the component order before the change.
			InvalidateSortedElectricalComponentsList();
			ChangeInputTerminal();
			ChangeOutputTerminal();
		}
		/// <summary>
		///    Remove every terminals connection
		/// </summary>
		protected override void DisconnectAll()
		{
			base.DisconnectAll();
			internalSwitchCoordinator.Clear();
		}

		/// <summary>
		/// The block input becomes the first Input terminal of the first sorted component. With no
		/// components, _FirstTerminal keeps its previous value.
		/// </summary>
		private void ChangeInputTerminal()
		{
			List<ElectricalNetworkComponent> listOfComponents = SortedElectricalComponents();
			if (listOfComponents.Count > 0)
			{
				_FirstTerminal = listOfComponents.ElementAt(0).AllTerminals.GetFirstTerminal(TerminalType.Input);
			}
		}
		/// <summary>
		/// The block output becomes the first Output terminal of the last sorted component. With
		/// one component, the input and the output come from that same component.
		/// </summary>
		private void ChangeOutputTerminal()
		{
			List<ElectricalNetworkComponent> listOfComponents = SortedElectricalComponents();
			if (listOfComponents.Count > 0)
			{
				_SecondTerminal = listOfComponents.ElementAt(listOfComponents.Count - 1).AllTerminals.GetFirstTerminal(TerminalType.Output);
			}
		}
		#endregion

		/// <summary>
		/// The position is read before any switch, because switching replaces the component that
		/// the lookup relies on. Only one component is switched per call; a pair that does not
		/// match throws NotSupportedException. When switching is not allowed, the block is returned
		/// unchanged.
		/// </summary>
		public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
		{
			if (oldElectricalNetworkComponent == null)
				throw new ArgumentNullException("oldElectricalNetworkComponent");
			int oldPositionInBlock = getLinkPositionInBlock(this, oldElectricalNetworkComponent.ElectricalComponent);

			ElectricalNetworkComponentTypeEnumeration oldComponentType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;
			if (CanComponentBeSwitched() == true)
			{
				bool componentSwitched = false;
				if (innerFirstWiringSystem != null && oldElectricalNetworkComponent.Id == innerFirstWiringSystem.Id)
				{
					if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
					{
						FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.BusDuct);
						componentSwitched = true;
					}
					else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
					{
						FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
						componentSwitched = true;
					}
				}
				// The componentSwitched guard keeps an Id match on a later slot from switching a
				// second component in the same call.
				if (componentSwitched == false && innerFirstSwitchGear != null && oldElectricalNetworkComponent.Id == innerFirstSwitchGear.Id)
				{
					if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
					{
						FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.FuseCombination);
						componentSwitched = true;
					}
					else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
					{
						FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
						componentSwitched = true;
					}
				}
				if (componentSwitched == false && innerSecondSwitchGear != null && oldElectricalNetworkComponent.Id == innerSecondSwitchGear.Id)
				{
					if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
					{
						FunctionalBlock.ChangeSecondSwitchgearType(this, this, SwitchgearChoice.FuseCombination);
						componentSwitched = true;
					}
					else if (oldComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
					{
						FunctionalBlock.ChangeSecondSwitchgearType(this, this, SwitchgearChoice.CircuitBreaker);
						componentSwitched = true;
					}
				}
				if (componentSwitched == false)
					throw new NotSupportedException();
				// The new block type is derived from the old type, the new type and the old
				// position, so a fuse and a breaker in different slots give different block types.
				BlockType = GetConvertedBlockTypeComponent(oldComponentType, newComponentType, oldPositionInBlock);
			}
			return this;
		}
		protected override void UpdateAfterComponentAddOrRemove()
		{
			base.UpdateAfterComponentAddOrRemove();
		}
	}
}
