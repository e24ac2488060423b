using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SizingComponentWishes;
using Lighting = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Lighting;
using ElectricalDistribution = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalDistribution;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
	/// <summary>
	/// Load feeder: switchgear, optional wiring system and the load, plus the protection flags that
	/// depend on the load type.
	/// </summary>
	[Serializable]
	public class LoadBlock : AbstractLoadBlock, IHasFirstLVWiringSystem, IHasFirstLVSwitchgear
	{
		internal LoadBlock(WiringSystemChoice wiringSystem) : base(wiringSystem)
		{
		}

		public static LoadBlock CreateLoadBlock(SwitchgearChoice switchgear, WiringSystemChoice wiringSystem, LoadChoice load, FunctionalBlockTypeEnumeration functionalBlockType)
		{
			LoadBlock loadBlock = new LoadBlock(wiringSystem);
			// The load is created first so the switchgear added next is connected to it, and the
			// protection initializers run after the switchgear exists.
			loadBlock.ChangeLoadType(load);
			FunctionalBlock.ChangeFirstSwitchgearType(loadBlock, loadBlock, switchgear);
			LoadBlock.InitializeContactorRelativeToLoad(loadBlock, load);
			FunctionalBlock.ChangeFirstWiringSystemType(loadBlock, loadBlock, wiringSystem);
			loadBlock.BlockType = functionalBlockType;
			// The block type is set before applicability is computed, since
			// UpdateChangeComponentIsapplicable reads it.
			LoadBlock.InitializeRcdProtectionRelativeToLoad(loadBlock, load);
			LoadBlock.InitializeMotorProtectionRelativeToLoad(loadBlock, load);
			// Must follow the RCD initializer, which sets the CanHaveProtectionAgainstFire flag
			// this one reads.
			LoadBlock.InitializeOverloadProtectionAvaillabilityRegardingToRegulationArea(loadBlock);
			loadBlock.UpdateChangeComponentIsapplicable();
			return loadBlock;
		}

		/// <summary>
		/// Only lighting loads may carry a modular contactor; the RCD initializer later sets the
		/// same flag to the same value.
		/// </summary>
		private static void InitializeContactorRelativeToLoad(LoadBlock loadBlock, LoadChoice load)
		{
			if (loadBlock.SwitchgearItem != null)
			{
				Switchgear switchgear = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
				if (switchgear != null)
				{
					if (load == LoadChoice.Lighting)
					{
						switchgear.CanHaveModularContactor = true;
						return;
					}
					switchgear.CanHaveModularContactor = false;
				}
			}
		}

		/// <summary>
		/// Breaker/fuse and cable/busbar swaps are allowed per block type; the surge-sensitivity
		/// option follows the distribution's surge protection setting once the block belongs to a
		/// network.
		/// </summary>
		public override void UpdateChangeComponentIsapplicable()
		{
			if (this.InnerSwitchgearItem != null)
			{
				this.InnerSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = base.IsCircuitBreakerChangeToFuseEnabled(this.BlockType);
			}
			if (base.OwnerElectricalNetwork != null)
			{
				ElectricalDistribution electricalDistributionSolutionItem = base.OwnerElectricalNetwork.ElectricalDistributionSolutionItem;
				// LoadItem is dereferenced here without a null check, so a block in a network is
				// expected to have a load.
				if (this.LoadItem.ElectricalLoadItem.OverVoltageSensitivity != null)
				{
					this.LoadItem.ElectricalLoadItem.OverVoltageSensitivity.IsApplicable = electricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value;
				}
			}
			if (this.InnerWiringSystem != null)
			{
				this.InnerWiringSystem.ElectricalComponent.ComponentChangeChoice.IsApplicable = FunctionalBlock.IsCableChangeToBtsEnabled(this.BlockType);
			}
		}

		public override void ModifyForKernelProjectDevVersion0X2Compatibity()
		{
			this.UpdateChangeComponentIsapplicable();
		}

		private static void InitializeRcdProtectionRelativeToLoad(LoadBlock loadBlock, LoadChoice load)
		{
			if (loadBlock.SwitchgearItem != null)
			{
				Switchgear switchgear = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
				if (switchgear != null)
				{
					// Fire protection is offered for motor, lighting and other loads;
					// direct-contact protection only for sockets.
					if (load == LoadChoice.IccpMotor || load == LoadChoice.Lighting || load == LoadChoice.Other)
					{
						switchgear.CanHaveProtectionAgainstFire = true;
					}
					else
					{
						switchgear.CanHaveProtectionAgainstFire = false;
					}
					switchgear.CanHaveDirectContactProtection = (load == LoadChoice.Socket);
					switchgear.CanHaveModularContactor = (load == LoadChoice.Lighting);
				}
			}
		}

		private static void InitializeMotorProtectionRelativeToLoad(LoadBlock loadBlock, LoadChoice load)
		{
			if (loadBlock.SwitchgearItem != null)
			{
				Switchgear switchgear = loadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
				if (switchgear != null)
				{
					if (load == LoadChoice.IccpMotor)
					{
						switchgear.CanHaveMotorProtection = true;
						return;
					}
					switchgear.CanHaveMotorProtection = false;
				}
			}
		}

		private static void InitializeOverloadProtectionAvaillabilityRegardingToRegulationArea(LoadBlock loadBlock)
		{
			if (loadBlock.SwitchgearItem != null)
			{
				IWantOverloadProtectionChoiceAvaillable wantOverloadProtectionChoiceAvaillable = loadBlock.SwitchgearItem.ElectricalComponent as IWantOverloadProtectionChoiceAvaillable;
				// The overload choice is only ever switched on here, never off, and only when fire
				// protection is allowed.
				if (wantOverloadProtectionChoiceAvaillable != null && wantOverloadProtectionChoiceAvaillable.CanHaveProtectionAgainstFire)
				{
					wantOverloadProtectionChoiceAvaillable.GlobalWantOverloadProtection.IsApplicable = true;
				}
			}
		}

		/// <summary>
		/// Overload without a block type; uses UnknownBlockType.
		/// </summary>
		public static LoadBlock CreateLoadBlock(SwitchgearChoice switchgear, WiringSystemChoice wiringSystem, LoadChoice load)
		{
			return LoadBlock.CreateLoadBlock(switchgear, wiringSystem, load, FunctionalBlockTypeEnumeration.UnknownBlockType);
		}

		public override TerminalDictionary AllTerminals
		{
			get
			{
				return new TerminalDictionary
				{ 
					{
						this.Input.Id,
						this.Input
					}
				};
			}
		}

		/// <summary>
		/// The load is disconnected and removed before the replacement is added, then the chain is
		/// reconnected. A pending innerLoadToReuse wins over the choice and is consumed once.
		/// </summary>
		public void ChangeLoadType(LoadChoice choice)
		{
			this.DisconnectAll();
			if (base.LoadItem != null)
			{
				this.Remove(base.LoadItem);
			}
			if (LoadBlock.innerLoadToReuse != null)
			{
				base.LoadItem = LoadBlock.innerLoadToReuse;
				base.LoadItem.OwnerFunctionalBlock = this;
				LoadBlock.innerLoadToReuse = null;
			}
			else
			{
				// An unlisted choice such as Undefined leaves LoadItem null, so nothing is added.
				switch (choice)
				{
				case LoadChoice.Other:
					base.LoadItem = new NetLoad(ElectricalComponentFactory.Instance.CreatePassiveLoad(), this);
					break;
				case LoadChoice.Lighting:
					base.LoadItem = new NetLighting(ElectricalComponentFactory.Instance.CreateLighting(), this);
					break;
				case LoadChoice.Socket:
					base.LoadItem = new NetSocket(ElectricalComponentFactory.Instance.CreateSocket(), this);
					break;
				case LoadChoice.IccpMotor:
				case LoadChoice.Motor:
					base.LoadItem = new NetAsynchronousMotor(ElectricalComponentFactory.Instance.CreateAsynchronousMotor(), this);
					break;
				}
			}
			if (base.LoadItem != null)
			{
				this.Add(base.LoadItem);
			}
			this.ConnectAll();
		}

		/// <summary>
		/// Derives the choice from the load's runtime type; any load not matched is reported as
		/// Other, and no load as Undefined.
		/// </summary>
		private LoadChoice LoadChoice
		{
			get
			{
				if (base.LoadItem != null)
				{
					if (base.LoadItem is NetSocket)
					{
						return LoadChoice.Socket;
					}
					if (base.LoadItem is NetLighting)
					{
						return LoadChoice.Lighting;
					}
					if (base.LoadItem is NetAsynchronousMotor)
					{
						return LoadChoice.IccpMotor;
					}
					return LoadChoice.Other;
				}
				return LoadChoice.Undefined;
			}
		}

		/// <summary>
		/// Unlike the lighting busbar block, this does not reattach an outer feeder.
		/// </summary>
		protected override void ConnectAll()
		{
			if (base.SwitchgearItem != null)
			{
				if (base.FirstLVWiringSystemItem != null)
				{
					this.Connect(base.FirstLVWiringSystemItem.FirstTerminal, base.SwitchgearItem.SecondTerminal);
				}
				else if (base.LoadItem != null)
				{
					this.Connect(base.LoadItem.Input, base.SwitchgearItem.SecondTerminal);
				}
			}
			if (base.FirstLVWiringSystemItem != null && base.LoadItem != null)
			{
				this.Connect(base.LoadItem.Input, base.FirstLVWiringSystemItem.SecondTerminal);
			}
		}

		protected virtual void ChangeInputTerminal()
		{
			if (base.SwitchgearItem != null)
			{
				this.Input = base.SwitchgearItem.FirstTerminal;
				return;
			}
			if (base.FirstLVWiringSystemItem != null)
			{
				this.Input = base.FirstLVWiringSystemItem.FirstTerminal;
				return;
			}
			this.Input = base.LoadItem.Input;
		}

		/// <summary>
		/// Assumes the block has a switchgear that is a Switchgear and a Lighting load; otherwise
		/// the casts or dereferences throw.
		/// </summary>
		public static ModularContactorSizingWishes CreateWishesFromFunctionalBlock(LoadBlock theLightingLoadBlock)
		{
			if (theLightingLoadBlock == null)
			{
				throw new ArgumentNullException("lightingLoadBlock");
			}
			Switchgear switchgear = theLightingLoadBlock.SwitchgearItem.ElectricalComponent as Switchgear;
			return new ModularContactorSizingWishes
			{
				NeedModularContactor = switchgear.NeedModularContactor,
				LampPower = ((Lighting)theLightingLoadBlock.LoadItem.ElectricalComponent).PnLamp,
				LampCount = ((Lighting)theLightingLoadBlock.LoadItem.ElectricalComponent).NLamps,
				Calibre = theLightingLoadBlock.LoadItem.ElectricalComponent.Ir,
				Poles = ((Lighting)theLightingLoadBlock.LoadItem.ElectricalComponent).Polarity,
				SelectedLamp = ((Lighting)theLightingLoadBlock.LoadItem.ElectricalComponent).TypeOfLamp
			};
		}

		/// <summary>
		/// Swaps one wiring system (cable and busbar) or switchgear (breaker and fuse) in place and
		/// returns this block. Any other pairing throws NotSupportedException; when switching is
		/// disabled the block is returned unchanged.
		/// </summary>
		public override FunctionalBlock GetSameBlockWithComponentSwitching(ElectricalNetworkComponent oldElectricalNetworkComponent, ElectricalNetworkComponentTypeEnumeration newComponentType)
		{
			if (oldElectricalNetworkComponent == null)
			{
				throw new ArgumentNullException("oldElectricalNetworkComponent");
			}
			ElectricalNetworkComponentTypeEnumeration electricalNetworkComponentType = oldElectricalNetworkComponent.ElectricalNetworkComponentType;
			if (this.CanComponentBeSwitched())
			{
				bool componentSwitched = false;
				if (this.InnerWiringSystem != null && oldElectricalNetworkComponent.Id == this.InnerWiringSystem.Id)
				{
					if (electricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts)
					{
						FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Bts);
						componentSwitched = true;
					}
					else if (electricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBts && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCable)
					{
						FunctionalBlock.ChangeFirstWiringSystemType(this, this, WiringSystemChoice.Cable);
						componentSwitched = true;
					}
				}
				// The switchgear is only examined when the wiring system was not the one swapped.
				if (!componentSwitched && this.InnerSwitchgearItem != null && oldElectricalNetworkComponent.Id == this.InnerSwitchgearItem.Id)
				{
					if (electricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
					{
						FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.Fuse);
						componentSwitched = true;
					}
					else if (electricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit && newComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
					{
						FunctionalBlock.ChangeFirstSwitchgearType(this, this, SwitchgearChoice.Breaker);
						componentSwitched = true;
					}
				}
				if (!componentSwitched)
				{
					throw new NotSupportedException();
				}
				// The new switchgear starts with default flags, so the load-dependent protections
				// are reapplied from the current load.
				this.BlockType = base.GetConvertedBlockTypeComponent(electricalNetworkComponentType, newComponentType, 1);
				LoadBlock.InitializeRcdProtectionRelativeToLoad(this, this.LoadChoice);
				LoadBlock.InitializeMotorProtectionRelativeToLoad(this, this.LoadChoice);
				LoadBlock.InitializeOverloadProtectionAvaillabilityRegardingToRegulationArea(this);
			}
			return this;
		}

		protected override void UpdateAfterComponentAddOrRemove()
		{
			this.ChangeInputTerminal();
			base.UpdateAfterComponentAddOrRemove();
		}

		public override void ComputeNonPastedProperties(object obj)
		{
			// Copies the value's string form to the phase connection on the input; with no
			// connected input or a null value nothing changes.
			if (this.FirstInputTerminal != null && this.FirstInputTerminal.ConnectedConnection != null && this.FirstInputTerminal.ConnectedConnection.PhaseConnection != null && obj != null)
			{
				this.FirstInputTerminal.ConnectedConnection.PhaseConnection.Value = obj.ToString();
			}
		}

		/// <summary>
		/// Static, so it is shared by all blocks: a load parked here is handed to the next
		/// ChangeLoadType on any block.
		/// </summary>
		private static NetLoad innerLoadToReuse;
	}
}
