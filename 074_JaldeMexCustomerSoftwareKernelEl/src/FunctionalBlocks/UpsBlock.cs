using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// This class represents the UPS (Uninterruptible Power Supply) functional block.
    /// </summary>
    [Serializable]
    public partial class UpsBlock : FunctionalBlock
    {
        #region Private Fields

        /// <summary>
        /// Gathers the terminals that were connected to a replaced UPS, keyed by terminal id.
        /// </summary>
        private TerminalDictionary fromTerminals;

        private NetUps innerUps;
        #endregion Private Fields

        #region Public Constructor

        /// <summary>
        /// Constructs an instance of UpsBlock.
        /// </summary>
        /// <param name="wiringSystem">The wiring system.</param>
        public UpsBlock(WiringSystemChoice wiringSystem) : base(wiringSystem) { }
        #endregion

        #region Static Method

        /// <summary>
        /// Creates a UPS functional block.
        /// </summary>
        /// <param name="choice">The wiring system choice.</param>
        /// <returns>Return the created upsblock.</returns>
        public static UpsBlock CreateUpsBlock(WiringSystemChoice choice)
        {
            UpsBlock upsBlock = new UpsBlock(choice);
            // Initialization comes before the block type is set, so the block already holds its
            // UPS.
            upsBlock.InitializeUpsBlock();
            upsBlock.BlockType = FunctionalBlockTypeEnumeration.UpsBlockType;
            return upsBlock;
        }

        #endregion
        #region Private Method

        private void InitializeUpsBlock()
        {
            // Only a replacement has an old UPS to detach; on first creation innerUps is null and
            // this is skipped.
            if (this.innerUps != null)
            {
                this.fromTerminals = new TerminalDictionary();
                // Before removing ups, go over all terminals and break their connections
                // and make those connected terminals as open
                foreach (Terminal terminal in this.innerUps.AllTerminals.Values)
                {
                    if (terminal.ConnectedConnection != null)
                    {
                        Terminal oppositeTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                        // Add throws if two terminals share the same opposite terminal, since the
                        // opposite terminal's id is the key.
                        this.fromTerminals.Add(oppositeTerminal.Id, oppositeTerminal);
                        terminal.ConnectedConnection.Disconnect(this);
                    }
                }

                // Removed only after every connection is broken, so no link is left pointing at
                // the removed UPS.
                this.Remove(this.innerUps);
            }
            // A fresh UPS from the factory is owned by this block.
            innerUps = new NetUps(ElectricalComponentFactory.Instance.CreateUps(),
                        this,
                        ElectricalNetworkComponentTypeEnumeration.NetUps);

            // Add new reference to the childrenObjects
            this.Add(innerUps);
        }
        #endregion Private Method
    }
}
