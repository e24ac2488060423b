using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
	/// <summary>
	/// Block that chains switchgear, optional wiring system and an optional lighting busbar to a
	/// load; the busbar, when present, sits between the wiring system and the load.
	/// </summary>
	[Serializable]
	public class LightingBtsLoadBlock : LoadBlock
	{
		/// <summary>
		/// Outer terminal the block's first component was wired to, captured by DisconnectAll so
		/// ConnectAll can reattach the rebuilt chain to it.
		/// </summary>
		private Terminal fromInput;
		private Interconnection innerBts;

		internal LightingBtsLoadBlock(WiringSystemChoice wiringSystem) : base(wiringSystem)
		{
		}

		public static LightingBtsLoadBlock CreateLightingBtsLoadBlock(SwitchgearChoice switchgear, WiringSystemChoice wiringSystem, BtsChoice bts, LoadChoice load)
		{
			LightingBtsLoadBlock lightingBtsLoadBlock = new LightingBtsLoadBlock(wiringSystem);
			// The switchgear and wiring system are set before the busbar and the load so each
			// later change rewires against a chain that already holds them.
			FunctionalBlock.ChangeFirstSwitchgearType(lightingBtsLoadBlock, lightingBtsLoadBlock, switchgear);
			FunctionalBlock.ChangeFirstWiringSystemType(lightingBtsLoadBlock, lightingBtsLoadBlock, wiringSystem);
			lightingBtsLoadBlock.ChangeBtsType(bts);
			lightingBtsLoadBlock.ChangeLoadType(load);
			// Unlike LoadBlock, both change choices are made applicable here unconditionally,
			// whatever the block type.
			UpdateChangeComponentIsapplicable(lightingBtsLoadBlock);
			return lightingBtsLoadBlock;
		}

		/// <summary>
		/// Both switchgear and wiring system stay swappable in this block; a missing component is
		/// skipped.
		/// </summary>
		private static void UpdateChangeComponentIsapplicable(AbstractLoadBlock loadBlock)
		{
			if (loadBlock.InnerSwitchgearItem != null)
			{
				loadBlock.InnerSwitchgearItem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
			}
			if (loadBlock.InnerWiringSystem != null)
			{
				loadBlock.InnerWiringSystem.ElectricalComponent.ComponentChangeChoice.IsApplicable = true;
			}
		}

		public override void ModifyForKernelProjectDevVersion0X2Compatibity()
		{
			// Reapplies the applicability flags so blocks loaded from older project data gain
			// them.
			UpdateChangeComponentIsapplicable(this);
		}

		public Interconnection BtsItem
		{
			get
			{
				return this.innerBts;
			}
		}

		/// <summary>
		/// The block exposes only its input terminal, whichever component currently provides it.
		/// </summary>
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
		/// Order matters: the chain is disconnected while the old busbar is still present, so its
		/// outer link is captured and its connections removed, then it is replaced and the chain
		/// reconnected.
		/// </summary>
		public void ChangeBtsType(BtsChoice choice)
		{
			this.DisconnectAll();
			if (this.innerBts != null)
			{
				this.Remove(this.innerBts);
			}
			switch (choice)
			{
			case BtsChoice.Yes:
                JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Bts bts = ElectricalComponentFactory.Instance.CreateBtsLighting();
				this.innerBts = new NetBts(bts, this);
				break;
			case BtsChoice.No:
				this.innerBts = null;
				break;
			}
			// BtsChoice.No leaves the busbar null, so nothing is added and ConnectAll bridges the
			// gap directly to the load.
			if (this.innerBts != null)
			{
				this.Add(this.innerBts);
			}
			this.ConnectAll();
		}

		/// <summary>
		/// First finds the outer terminal feeding the first present component (switchgear, wiring,
		/// busbar, then load), then detaches every inner connection. If nothing is connected
		/// upstream, fromInput keeps its previous value.
		/// </summary>
		protected override void DisconnectAll()
		{
			if (base.SwitchgearItem != null)
			{
				if (base.SwitchgearItem.FirstTerminal.ConnectedConnection != null)
				{
					this.fromInput = base.SwitchgearItem.FirstTerminal.ConnectedConnection.FindOppositeTerminal(base.SwitchgearItem.FirstTerminal);
				}
			}
			else if (base.FirstLVWiringSystemItem != null)
			{
				if (base.FirstLVWiringSystemItem.FirstTerminal.ConnectedConnection != null)
				{
					this.fromInput = base.FirstLVWiringSystemItem.FirstTerminal.ConnectedConnection.FindOppositeTerminal(base.FirstLVWiringSystemItem.FirstTerminal);
				}
			}
			else if (this.innerBts != null)
			{
				if (this.innerBts.FirstTerminal.ConnectedConnection != null)
				{
					this.fromInput = this.innerBts.FirstTerminal.ConnectedConnection.FindOppositeTerminal(this.innerBts.FirstTerminal);
				}
			}
			else if (base.LoadItem != null && base.LoadItem.Input.ConnectedConnection != null)
			{
				this.fromInput = base.LoadItem.Input.ConnectedConnection.FindOppositeTerminal(base.LoadItem.Input);
			}
			// Both terminals of each component are released so no stale links survive a component
			// swap.
			if (base.SwitchgearItem != null)
			{
				if (base.SwitchgearItem.FirstTerminal.ConnectedConnection != null)
				{
					base.SwitchgearItem.FirstTerminal.ConnectedConnection.Disconnect(this);
				}
				if (base.SwitchgearItem.SecondTerminal.ConnectedConnection != null)
				{
					base.SwitchgearItem.SecondTerminal.ConnectedConnection.Disconnect(this);
				}
			}
			if (base.FirstLVWiringSystemItem != null)
			{
				if (base.FirstLVWiringSystemItem.FirstTerminal.ConnectedConnection != null)
				{
					base.FirstLVWiringSystemItem.FirstTerminal.ConnectedConnection.Disconnect(this);
				}
				if (base.FirstLVWiringSystemItem.SecondTerminal.ConnectedConnection != null)
				{
					base.FirstLVWiringSystemItem.SecondTerminal.ConnectedConnection.Disconnect(this);
				}
			}
			if (this.innerBts != null)
			{
				if (this.innerBts.FirstTerminal.ConnectedConnection != null)
				{
					this.innerBts.FirstTerminal.ConnectedConnection.Disconnect(this);
				}
				if (this.innerBts.SecondTerminal.ConnectedConnection != null)
				{
					this.innerBts.SecondTerminal.ConnectedConnection.Disconnect(this);
				}
			}
			if (base.LoadItem != null && base.LoadItem.Input.ConnectedConnection != null)
			{
				base.LoadItem.Input.ConnectedConnection.Disconnect(this);
			}
		}

		/// <summary>
		/// Reconnects the chain in the fixed order switchgear, wiring, busbar, load, skipping
		/// absent components. Example: with no wiring system the switchgear output goes straight to
		/// the busbar.
		/// </summary>
		protected override void ConnectAll()
		{
			// Only the first present component is attached to the captured outer terminal; the
			// others link to their predecessor below.
			if (base.SwitchgearItem != null)
			{
				if (this.fromInput != null)
				{
					this.Connect(this.fromInput, base.SwitchgearItem.FirstTerminal);
				}
				if (base.FirstLVWiringSystemItem != null)
				{
					this.Connect(base.SwitchgearItem.SecondTerminal, base.FirstLVWiringSystemItem.FirstTerminal);
				}
				else if (this.innerBts != null)
				{
					this.Connect(base.SwitchgearItem.SecondTerminal, this.innerBts.FirstTerminal);
				}
				else if (base.LoadItem != null)
				{
					this.Connect(base.SwitchgearItem.SecondTerminal, base.LoadItem.Input);
				}
			}
			else if (base.FirstLVWiringSystemItem != null)
			{
				if (this.fromInput != null)
				{
					this.Connect(this.fromInput, base.FirstLVWiringSystemItem.FirstTerminal);
				}
			}
			else if (this.innerBts != null)
			{
				if (this.fromInput != null)
				{
					this.Connect(this.fromInput, this.innerBts.FirstTerminal);
				}
			}
			else if (base.LoadItem != null && this.fromInput != null)
			{
				this.Connect(this.fromInput, base.LoadItem.Input);
			}
			if (base.FirstLVWiringSystemItem != null)
			{
				if (this.innerBts != null)
				{
					this.Connect(base.FirstLVWiringSystemItem.SecondTerminal, this.innerBts.FirstTerminal);
				}
				else if (base.LoadItem != null)
				{
					this.Connect(base.FirstLVWiringSystemItem.SecondTerminal, base.LoadItem.Input);
				}
			}
			if (this.innerBts != null && base.LoadItem != null)
			{
				this.Connect(this.innerBts.SecondTerminal, base.LoadItem.Input);
			}
		}

		/// <summary>
		/// The input is the first present component; with none of switchgear, wiring or busbar,
		/// LoadItem must not be null here.
		/// </summary>
		protected override void ChangeInputTerminal()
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
			if (this.innerBts != null)
			{
				this.Input = this.innerBts.FirstTerminal;
				return;
			}
			this.Input = base.LoadItem.Input;
		}

		protected override void UpdateAfterComponentAddOrRemove()
		{
			// Input is recomputed before the base update so it sees the current first terminal.
			this.ChangeInputTerminal();
			base.UpdateAfterComponentAddOrRemove();
		}
	}
}
