using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks
{
    /// <summary>
    /// Distribution block is a functional block that represents all the low voltage distribution equipments, in a graphical diagram and
    /// in the electrical topological model. allows for connecting equipments together; will represent loads
    /// </summary>
    [Serializable()]
    public class DistributionBlock : FunctionalBlock, IDistribution
    {
        /// <summary>
        /// buffer to store "source" terminals of the distribution, then re-affect to the newly created "innerDistribution"
        /// </summary>
        private TerminalDictionary fromTerminals;
        private Distribution innerDistribution;

        /// <summary>
        /// Distribution block is a functional block that represents all the low voltage distribution equipments, in a graphical diagram and
        /// in the electrical topological model. allows for connecting equipments together; will represent loads
        /// Internal constructor
        /// </summary>
        internal DistributionBlock()
            : base(WiringSystemChoice.FourWireWithNoneutralAndProtectiveEarth)
        {
        }

        /// <summary>
        /// Distribution block create method
        /// </summary>
        /// <param name="choice">distribution type Busbar or BtsDistribution</param>
        /// <returns></returns>
        public static DistributionBlock CreateDistributionBlock(DistributionChoice choice, FunctionalBlockTypeEnumeration functionalBlockType)
        {
            // create the Distribution
            DistributionBlock distributionBlock = new DistributionBlock();
            // The inner distribution must exist before any terminal member is used, since
            // AllTerminals and the terminal methods forward to it.
            distributionBlock.InitializeDistributionBlock(choice);
            
            // The block type is set after the inner distribution is built, so building it does not
            // depend on this value.
            distributionBlock.BlockType = functionalBlockType;
            return distributionBlock;
        }

        public static DistributionBlock CreateDistributionBlock(DistributionChoice choice)
        {
            // Without an explicit block type, the block is marked as unknown.
            return CreateDistributionBlock(choice, FunctionalBlockTypeEnumeration.UnknownBlockType);
        }

        /// <summary>
        /// allowing to change type of inner distribution
        /// </summary>
        /// <param name="choice"></param>
        private void InitializeDistributionBlock(DistributionChoice choice)
        {
            ChangeDistributionType(choice);

        }

        /// <summary>
        /// inner distribution
        /// </summary>
        public Distribution DistributionItem
        {
            get { return innerDistribution; }
        }

        /// <summary>
        /// dictionary of all inputs
        /// </summary>
        public override TerminalDictionary AllTerminals
        {
            // Terminals live on the inner distribution, so after a type change this returns the
            // new distribution's terminals.
            get { return innerDistribution.AllTerminals; }
        }

        /// <summary>
        /// Gets first free terminal for the  dictionary
        /// </summary>
        /// <returns></returns>
        public Terminal CreateFreeTerminal()
        {
            return this.innerDistribution.CreateFreeTerminal();
        }

        /// <summary>
        /// Call to remove unused terminals of elementList.
        /// </summary>
        /// <seealso cref="NetworkElement.AllTerminals"/>
        public void RemoveUnusedTerminals()
        {
            this.innerDistribution.RemoveUnusedTerminals();
        }

        /// <summary>
        /// Call to change the Distribution type bewtten Busbar and BtsDistribution
        /// </summary>
        /// <param name="choice"></param>
        public void ChangeDistributionType(DistributionChoice  choice)
        {
            // On the first call from InitializeDistributionBlock there is no inner distribution
            // yet, so nothing is buffered and fromTerminals stays null, which skips the
            // reconnection step.
            if (innerDistribution != null)
            {
                /* Buffer the terminals "source" to restore after creating the new Distribution*/
                fromTerminals = new TerminalDictionary();
                // Every connected terminal is buffered, whatever its type, and each is rejoined to
                // the new distribution on a fresh free terminal.
                foreach (Terminal theTerminal in innerDistribution.AllTerminals.Values)
                {
                    if (theTerminal.ConnectedConnection != null)
                    {
                        // The opposite end must be read before Disconnect below, because
                        // afterwards the connection no longer leads back to it.
                        Terminal sourceTerminalFromConnection = theTerminal.ConnectedConnection.FindOppositeTerminal(theTerminal);
                        // Keyed by the opposite terminal's Id, so one far-end terminal is stored
                        // once per Id.
                        fromTerminals.Add(sourceTerminalFromConnection.Id, sourceTerminalFromConnection);

                        theTerminal.ConnectedConnection.Disconnect(this);
                    }
                }
                
                // The old distribution is detached from this block before the new one is attached,
                // so the block holds only one inner distribution at a time.
                this.Remove(innerDistribution);
            }

            switch (choice)
            {
                case DistributionChoice.Busbar:
                    this.innerDistribution = new NetBusbar(ElectricalComponentFactory.Instance.CreateBusbar(), this);
                    break;
                case DistributionChoice.Bts:
                    Bts bts = ElectricalComponentFactory.Instance.CreateBtsDistribution();
                    bts.ApplicationTypeOf.Value = BtsApplicationTypeOf.HorizontalDistribution.ToString();
                    this.innerDistribution = new NetBtsDistribution(bts, this);
                    break;
				case DistributionChoice.BtsRising:
                    Bts btsR = ElectricalComponentFactory.Instance.CreateBtsDistribution();
                    btsR.ApplicationTypeOf.Value = BtsApplicationTypeOf.VerticalDistribution.ToString();
                    this.innerDistribution = new NetBtsDistribution(btsR, this);
                    break;
				case DistributionChoice.BtsLighting:
					Bts btsL = ElectricalComponentFactory.Instance.CreateBtsLighting();
					btsL.ApplicationTypeOf.Value = BtsApplicationTypeOf.Lighting.ToString();
					this.innerDistribution = new NetBtsLighting(btsL, this);
					break;
            }

            // The new distribution must be added before reconnecting, because Connect links
            // terminals that belong to it.
            this.Add(this.innerDistribution);

            // fromTerminals is not cleared after use; it always holds the buffer from the most
            // recent type change that had a previous distribution.
            if (fromTerminals != null)
            { /* re-create the source Terminal and its connection*/
                foreach (Terminal theTerminal in fromTerminals.Values)
                {
                    // Each buffered far-end terminal gets its own new free terminal, so the number
                    // of links is kept across the type change.
                    Connect(innerDistribution.CreateFreeTerminal(), theTerminal);
                }
            }
        }

        public override bool HasFreeTerminal(TerminalType theTerminalType)
        {
            bool isAble = false;
            bool getIsAbility = false;
            if (theTerminalType == TerminalType.Input || theTerminalType == TerminalType.DirectUpsInput)
            {
                // Input and direct UPS input links are capped at 100 connected terminals of the
                // requested type; at 100 or more no further input is accepted.
                if (this.CalculateConnectedTerminalCount(theTerminalType) < 100)
                {
                    isAble = true;
                }
                getIsAbility = true;
            }
            // Output links are never limited; any other terminal type returns false.
            if ((!getIsAbility) && (theTerminalType == TerminalType.Output))
            {
                isAble = true;
                getIsAbility = true;
            }
            return isAble;
        }

        /// <summary>
        /// Nothing to set on a distribution block.
        /// </summary>
        public override void SetNoProtectionForCbOrFs()
        {
        }

        /// <summary>
        /// Nothing to set on a distribution block.
        /// </summary>
        public override void SetDirectLinkForCableOrBts()
        {
        }
    }
}
