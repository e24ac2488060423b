using System;
using System.Collections.Generic;
using System.Linq;

using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Use case for connecting electrical network items
    /// </summary>
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        /// <summary>
        /// Shorthand for a plain connection. No terminal is requested on either side, so the
        /// terminals are chosen or created by type, and mutualisation analysis stays on.
        /// </summary>
        public bool LaunchUseCase(FunctionalBlock fromFunctionalBlockToConnect, TerminalType fromTerminalType,
            FunctionalBlock toFunctionalBlockToConnect, TerminalType toTerminalType)
        {
            return LaunchUseCase(fromFunctionalBlockToConnect, fromTerminalType, Guid.Empty,
                toFunctionalBlockToConnect, toTerminalType, Guid.Empty, true);
        }

        public bool LaunchUseCase(FunctionalBlock fromFunctionalBlockToConnect, TerminalType fromTerminalType, Guid fromTerminalId,
            FunctionalBlock toFunctionalBlockToConnect, TerminalType toTerminalType, Guid toTerminalId, bool analyzeMutualisation)
        {
            try
            {
                this.analyzeMutualisation = analyzeMutualisation;
                return base.LaunchUseCase(new object[] { fromFunctionalBlockToConnect, fromTerminalType, fromTerminalId,
                    toFunctionalBlockToConnect, toTerminalType, toTerminalId });
            }
            finally
            {
                // The flag is restored in a finally block, so it is reset even when the use case
                // throws. A call that turned mutualisation off never leaves it off for the next
                // launch.
                this.analyzeMutualisation = true;
            }
        }

        /// <summary>
        /// Find connection terminals
        /// </summary>
        /// <param name="fromTerminalId">from terminal</param>
        /// <param name="toTerminalId">to terminal</param>
        private void FindConnectionTerminals(Guid fromTerminalId, Guid toTerminalId)
        {
            // Both fields are reset so that a previous connection's terminals never carry over
            // when no branch matches.
            _upstreamTerminal = null;
            _downstreamTerminal = null;

            // With no connection information, both terminals stay null.
            if (_connectionInformation != null)
            {
                if (_connectionInformation.UpstreamFunctionalBlock is SourceBlock)
                {
                    // A source exposes a single fixed output, so nothing is created on the
                    // upstream side.
                    _upstreamTerminal = ((SourceBlock)_connectionInformation.UpstreamFunctionalBlock).Output;

                    if (_connectionInformation.DownstreamFunctionalBlock is DistributionBlock)
                    {
                        // for distribution, create free input
                        _downstreamTerminal = ((DistributionBlock)_connectionInformation.DownstreamFunctionalBlock).CreateFreeTerminal();
                        _downstreamTerminal.Type = TerminalType.Input;
                    }
                }
                else if (_connectionInformation.UpstreamFunctionalBlock is DistributionBlock)
                {
                    // for distribution, create free output
                    _upstreamTerminal = ((DistributionBlock)_connectionInformation.UpstreamFunctionalBlock).CreateFreeTerminal();
                    // The output is created on the distribution before the downstream type is
                    // known. If no downstream branch matches, it stays unconnected until
                    // RemoveFreeConnectionTerminals runs.
                    _upstreamTerminal.Type = TerminalType.Output;

                    if (_connectionInformation.DownstreamFunctionalBlock is LoadBlock)
                    {
                        _downstreamTerminal = ((LoadBlock)_connectionInformation.DownstreamFunctionalBlock).Input;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is CapacitorBlock)
                    {
                        _downstreamTerminal = ((CapacitorBlock)_connectionInformation.DownstreamFunctionalBlock).Input;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is InterconnectionBlock)
                    {
                        if (_connectionInformation.theConnectionCategory == ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToCoupler)
                        {
                            // The explicit "to" terminal wins over the "from" terminal. With
                            // neither given, the coupler side stays unresolved and the whole pair
                            // is cleared at the end.
                            Guid theCouplerTerminalGuid = (Guid.Empty != toTerminalId) ? toTerminalId : (Guid.Empty != fromTerminalId) ? fromTerminalId : Guid.Empty;
                            if (theCouplerTerminalGuid != Guid.Empty)
                            {
                                // The coupler terminal is looked up on the interconnection block
                                // by id, without checking that it is free.
                                _downstreamTerminal = _connectionInformation.DownstreamFunctionalBlock.AllTerminals[theCouplerTerminalGuid];
                            }
                        }
                        else
                        {
                            // Without the coupler category, the interconnection is always entered
                            // through its first terminal.
                            _downstreamTerminal = ((InterconnectionBlock)_connectionInformation.DownstreamFunctionalBlock).FirstTerminal;
                        }
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is CouplerBlock)
                    {
                        // The requested coupler id takes priority, "to" before "from", before any
                        // free terminal found below.
                        Guid theFirstFreeCouplerGuid = (Guid.Empty != toTerminalId) ? toTerminalId : (Guid.Empty != fromTerminalId) ? fromTerminalId : Guid.Empty;

                        //get the first free coupler terminal
                        foreach (Terminal theLocalTerminal in _connectionInformation.DownstreamFunctionalBlock.AllTerminals.Values)
                        {
                            if (theLocalTerminal.Type == TerminalType.Coupler && theLocalTerminal.ConnectedConnection == null)
                            {
                                // Only the first free coupler terminal is examined. A requested id
                                // is kept whether or not it matches that terminal. Without a
                                // requested id, the first free terminal's id is taken. With no
                                // free terminal and no requested id, the guid stays empty and no
                                // downstream terminal is set.
                                if (Guid.Empty != theFirstFreeCouplerGuid && theLocalTerminal.Id != theFirstFreeCouplerGuid) break;
                                else theFirstFreeCouplerGuid = theLocalTerminal.Id;
                                break;
                            }
                        }

                        if (theFirstFreeCouplerGuid != Guid.Empty)
                        {
                            // The guid may be a requested id that is not free, or not on this
                            // block at all. The lookup relies on the AllTerminals indexer for that
                            // case.
                            _downstreamTerminal = ((CouplerBlock)_connectionInformation.DownstreamFunctionalBlock).AllTerminals[theFirstFreeCouplerGuid];
                        }
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is LVTransformerBlock)
                    {
                        _downstreamTerminal = ((LVTransformerBlock)_connectionInformation.DownstreamFunctionalBlock).FirstTerminal;

                        // The transformer's first terminal is re-typed as input each time it is
                        // picked.
                        _downstreamTerminal.Type = TerminalType.Input;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is UpsBlock)
                    {
                        // A distribution feeds a UPS only through its first input terminal.
                        _downstreamTerminal = ((UpsBlock)_connectionInformation.DownstreamFunctionalBlock).FirstInputTerminal;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is SurgeArresterBlock)
                    {
                        _downstreamTerminal = ((SurgeArresterBlock)_connectionInformation.DownstreamFunctionalBlock).Input;
                    }
                }
                else if (_connectionInformation.UpstreamFunctionalBlock is InterconnectionBlock)
                {
                    // An interconnection always supplies from its second terminal.
                    _upstreamTerminal = ((InterconnectionBlock)_connectionInformation.UpstreamFunctionalBlock).SecondTerminal;

                    if (_connectionInformation.DownstreamFunctionalBlock is DistributionBlock)
                    {
                        // for distribution, create free input
                        _downstreamTerminal = ((DistributionBlock)_connectionInformation.DownstreamFunctionalBlock).CreateFreeTerminal();
                        _downstreamTerminal.Type = TerminalType.Input;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is UpsBlock)
                    {
                        // A direct UPS input category goes to the R2 input. Every other category
                        // goes to R1.
                        if (_connectionInformation.theConnectionCategory == ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToDirectUpsInput)
                        {
                            // The same R1 and R2 selection applies whether the upstream block is
                            // an interconnection or a transformer.
                            _downstreamTerminal = ((UpsBlock)_connectionInformation.DownstreamFunctionalBlock).R2InputTerminal;
                        }
                        else
                        {
                            _downstreamTerminal = ((UpsBlock)_connectionInformation.DownstreamFunctionalBlock).R1InputTerminal;
                        }
                    }
                }
                else if (_connectionInformation.UpstreamFunctionalBlock is LVTransformerBlock)
                {
                    // A transformer always supplies from its second terminal.
                    _upstreamTerminal = ((LVTransformerBlock)_connectionInformation.UpstreamFunctionalBlock).SecondTerminal;

                    if (_connectionInformation.DownstreamFunctionalBlock is DistributionBlock)
                    {
                        // for distribution, create free input
                        _downstreamTerminal = ((DistributionBlock)_connectionInformation.DownstreamFunctionalBlock).CreateFreeTerminal();
                        _downstreamTerminal.Type = TerminalType.Input;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is UpsBlock)
                    {
                        if (_connectionInformation.theConnectionCategory == ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToDirectUpsInput)
                        {
                            _downstreamTerminal = ((UpsBlock)_connectionInformation.DownstreamFunctionalBlock).R2InputTerminal;
                        }
                        else
                        {
                            _downstreamTerminal = ((UpsBlock)_connectionInformation.DownstreamFunctionalBlock).R1InputTerminal;
                        }
                    }
                }
                else if (_connectionInformation.UpstreamFunctionalBlock is UpsBlock)
                {
                    _upstreamTerminal = ((UpsBlock)_connectionInformation.UpstreamFunctionalBlock).OutputTerminal;
                    // The UPS output terminal is typed as output every time it is used upstream.
                    _upstreamTerminal.Type = TerminalType.Output;

                    if (_connectionInformation.DownstreamFunctionalBlock is InterconnectionBlock)
                    {
                        _downstreamTerminal = ((InterconnectionBlock)_connectionInformation.DownstreamFunctionalBlock).FirstTerminal;
                        // The interconnection's first terminal becomes the input when it is fed
                        // from a UPS.
                        _downstreamTerminal.Type = TerminalType.Input;
                    }
                    else if (_connectionInformation.DownstreamFunctionalBlock is LVTransformerBlock)
                    {
                        _downstreamTerminal = ((LVTransformerBlock)_connectionInformation.DownstreamFunctionalBlock).FirstTerminal;
                        _downstreamTerminal.Type = TerminalType.Input;
                    }
                }
            }

            // The result is all or nothing. If either side found no terminal, both are cleared, so
            // a half-resolved pair is never used. A distribution terminal created above may still
            // be left free here, and RemoveFreeConnectionTerminals deals with those.
            if (_upstreamTerminal == null || _downstreamTerminal == null)
            {
                _upstreamTerminal = null;
                _downstreamTerminal = null;
            }
        }

        /// <summary>
        /// Remove free connection terminals
        /// </summary>
        private void RemoveFreeConnectionTerminals()
        {
            if (_connectionInformation != null)
            {
                // Only distribution blocks create terminals on demand, so only they need pruning.
                // Both ends are handled, because either end may be a distribution.
                if (_connectionInformation.UpstreamFunctionalBlock is DistributionBlock)
                {
                    ((DistributionBlock)_connectionInformation.UpstreamFunctionalBlock).RemoveUnusedTerminals();
                }
                // The downstream block is checked independently, since both ends may be
                // distributions.
                if (_connectionInformation.DownstreamFunctionalBlock is DistributionBlock)
                {
                    ((DistributionBlock)_connectionInformation.DownstreamFunctionalBlock).RemoveUnusedTerminals();
                }
            }
        }

        /// <summary>
        /// Every change made by this use case can be undone by rollback.
        /// </summary>
        public override bool IsRollBackable
        {
            get { return true; }
        }

        /// <summary>
        /// Check for incompatible distribution connection
        /// </summary>
        /// <returns>is compatible</returns>
        private bool CheckNotDifferentSEA()
        {
            bool myIsCompatible = true;

            // Both terminals must already be resolved by FindConnectionTerminals. This method
            // reads them without a null check.
            SystemEarthingArrangementEnumeration myUpstreamSEA = _upstreamTerminal.SEA;
            SystemEarthingArrangementEnumeration myDownstreamSEA = _downstreamTerminal.SEA;

            // Undefined on either side means nothing is known to disagree, so the link is allowed.
            if (myUpstreamSEA != SystemEarthingArrangementEnumeration.Undefined &&
                myDownstreamSEA != SystemEarthingArrangementEnumeration.Undefined &&
                myUpstreamSEA != myDownstreamSEA)
            {
                // The only accepted earthing mismatch is an IT upstream feeding a TN downstream
                // whose terminal belongs to a NetInterconnectionSwitch. TN to IT through the same
                // switch is still rejected.
                if (_downstreamTerminal.OwnerComponent is NetInterconnectionSwitch &&
                    myUpstreamSEA == SystemEarthingArrangementEnumeration.IT &&
                    myDownstreamSEA == SystemEarthingArrangementEnumeration.TN)
                {
                    myIsCompatible = true;
                }
                else
                {
                    myIsCompatible = false;
                }
            }
            return myIsCompatible;
        }

        /// <summary>
        /// Check for incompatible distribution connection
        /// </summary>
        /// <returns>is compatible</returns>
        private bool CheckNotDifferentVoltage()
        {
            bool myIsCompatible = true;

            // This has the same precondition as the earthing check: both terminals must be
            // non-null.
            Double myUpstreamVoltage = _upstreamTerminal.Vr;
            Double myDownstreamVoltage = _downstreamTerminal.Vr;

            // A rated voltage of 0 is treated as not yet set and never blocks a link. Otherwise
            // the values must be exactly equal as doubles: 400 and 400.0 pass, while 400 and
            // 399.9999 are rejected.
            if (myUpstreamVoltage != (double)0 &&
                myDownstreamVoltage != (double)0 &&
                myUpstreamVoltage != myDownstreamVoltage)
            {
                myIsCompatible = false;
            }
            return myIsCompatible;
        }

        /// <summary>
        /// Check the creation of a connection between an output and and input
        /// </summary>
        /// <param name="myUpstreamFunctionalBlock">the upstream functional block</param>
        /// <param name="myDownstreamFunctionalBlock">the downstream functional block</param>
        /// <param name="isReconnection">is reconnection</param>
        /// <returns>is valid connection</returns>
        private static bool CheckOutputInputConnectionCreation(FunctionalBlock myUpstreamFunctionalBlock, FunctionalBlock myDownstreamFunctionalBlock, bool isReconnection)
        {
            bool result = true;

            // check is not same Id
            if (myUpstreamFunctionalBlock == null || myDownstreamFunctionalBlock == null)
            {
                // A missing block makes the link invalid without further checks.
                result = false;
            }
            else if (myUpstreamFunctionalBlock.Id == myDownstreamFunctionalBlock.Id)
            {
                result = false;
            }
            else if (!isReconnection)
            {
                // The downstream block may be fed through either a normal input or a direct UPS
                // input. Only one of the two needs to be free.
                if (!myDownstreamFunctionalBlock.HasFreeTerminal(TerminalType.Input) &&
                    !myDownstreamFunctionalBlock.HasFreeTerminal(TerminalType.DirectUpsInput))
                {
                    // The input or direct UPS input condition is tested before the upstream
                    // output, so a missing downstream terminal is reported first.
                    result = false;
                }
                else if (!myUpstreamFunctionalBlock.HasFreeTerminal(TerminalType.Output))
                {
                    result = false;
                }
            }

            // This is reached with non-null blocks only. A null block leaves result false, so
            // BlockType is never read on null.
            if (result == true)
            {
                // check the manual that authorizes or not the connection between both nature of blocks
                result = IsConnectionPossibleBetweenBlocks(myUpstreamFunctionalBlock.BlockType, myDownstreamFunctionalBlock.BlockType);
                if (result == true)
                {
                    // The cast assumes every InterconnectionBlock implements
                    // IHasFirstLVSwitchgear.
                    if (myUpstreamFunctionalBlock is UpsBlock && myDownstreamFunctionalBlock is InterconnectionBlock &&
                        ((IHasFirstLVSwitchgear)myDownstreamFunctionalBlock).FirstLVSwitchgearItem != null)
                    {
                        // Test BTS car dans les UPS on récupère également les disjoncteurs présents sur les lignes
                        if (myDownstreamFunctionalBlock.BlockType.ToString().Contains("Interconnexion"))
                        {
                            // on récupère les fusibles présents sur les lignes d'un block "INTERCONNEXION"
                            ElectricalNetworkComponent theMainElementSelected = myDownstreamFunctionalBlock.ElectricalComponents.Values.First();
                            if (theMainElementSelected != null)
                            {
                                // A fuse's choice is set as Fuse (its parameter file and 063's blocks), read beside FuseCombinationUnit.
                                if (theMainElementSelected.ElectricalComponent.ComponentChangeChoice.ToString() == SwitchgearChoice.FuseCombinationUnit.ToString()
                                    || theMainElementSelected.ElectricalComponent.ComponentChangeChoice.ToString() == SwitchgearChoice.Fuse.ToString())
                                {
                                    // This returns directly, so the BTS distribution check below
                                    // is skipped. That check does not apply here anyway, because
                                    // the downstream block is an interconnection.
                                    return false;
                                }
                            }
                            // Only breakers, fuse combination units and switches count. Other
                            // component kinds in the group are ignored.
                            IEnumerable<ElectricalNetworkComponent> theResultList = myDownstreamFunctionalBlock.ElectricalComponents.Values.ToList().Where<ElectricalNetworkComponent>(x => x is NetCircuitBreaker || x is NetFuseCombinationUnit || x is NetSwitch);
                            List<string> theTypeElementList = new List<string>();
                            foreach (ElectricalNetworkComponent theElementInterconnect in theResultList)
                            {
                                //on vérifie que le premier element soit différent de interrupteur et composé
                                if (theElementInterconnect is NetCircuitBreaker || theElementInterconnect is NetFuseCombinationUnit)
                                {
                                    // Breakers and fuse combinations contribute their configured
                                    // choice. A NetSwitch always counts as a plain switch.
                                    theTypeElementList.Add(theElementInterconnect.ElectricalComponent.ComponentChangeChoice.ToString());
                                }
                                else if (theElementInterconnect is NetSwitch)
                                {
                                    theTypeElementList.Add(SwitchgearChoice.Switch.ToString());
                                }
                            }
                            // The UPS to interconnection link is kept only if at least one circuit
                            // breaker or switch is found among the line's switchgear. For example,
                            // a line holding only fuse combination units is refused. Choices are
                            // compared by their enum names.
                            result = theTypeElementList.Contains(SwitchgearChoice.CircuitBreaker.ToString())
                            || theTypeElementList.Contains(SwitchgearChoice.Switch.ToString());
                        }
                    }
                    // The reverse direction, from an interconnection into a UPS, is refused when
                    // the first switchgear item is a breaker or fuse combination configured as a
                    // switch disconnector.
                    if (myDownstreamFunctionalBlock is UpsBlock && myUpstreamFunctionalBlock is InterconnectionBlock && ((IHasFirstLVSwitchgear)myUpstreamFunctionalBlock).FirstLVSwitchgearItem != null)
                    {
                        if (((IHasFirstLVSwitchgear)myUpstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.CircuitBreaker)
                        {
                            if ((((NetCircuitBreaker)((IHasFirstLVSwitchgear)myUpstreamFunctionalBlock).FirstLVSwitchgearItem).ElectricalComponent.ComponentChangeChoice).ToString() == SwitchgearChoice.SwitchDisconnector.ToString())
                            {
                                result = false;
                            }
                        }

                        if (((IHasFirstLVSwitchgear)myUpstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.FuseCombinationUnit)
                        {
                            if ((((NetFuseCombinationUnit)((IHasFirstLVSwitchgear)myUpstreamFunctionalBlock).FirstLVSwitchgearItem).ElectricalComponent.ComponentChangeChoice).ToString() == SwitchgearChoice.SwitchDisconnector.ToString())
                            {
                                result = false;
                            }
                        }
                    }
                }
            }

            // This runs even on reconnection and after the type checks. A BTS distribution whose
            // item already has a connected input is refused a second feed, overriding any earlier
            // true result. The null test matters because this block is reached even when the first
            // check failed on a null block.
            if (myDownstreamFunctionalBlock != null && myDownstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BTSDistribution)
            {
                DistributionBlock theDistrib = myDownstreamFunctionalBlock as DistributionBlock;
                if (theDistrib != null)
                {
                    NetBtsDistribution theNetbtsDistrib = theDistrib.DistributionItem as NetBtsDistribution;
                    if (theNetbtsDistrib != null && theNetbtsDistrib.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input) != null)
                    {
                        result = false;
                    }
                }
            }


            return result;
        }

        /// <summary>
        /// Check the creation of a connection between an output and a coupler
        /// </summary>
        /// <param name="myUpstreamFunctionalBlock">the upstream functional block</param>
        /// <param name="myDownstreamFunctionalBlock">the downstream functional block</param>
        /// <param name="isReconnection">is reconnection</param>
        /// <returns>is valid connection</returns>
        private static bool CheckOutputCouplerConnectionCreation(FunctionalBlock myUpstreamFunctionalBlock, FunctionalBlock myDownstreamFunctionalBlock, bool isReconnection)
        {
            // This mirrors CheckOutputInputConnectionCreation, but has no UPS or interconnection
            // switchgear rules.
            bool result = true;

            // check is not same Id
            if (myUpstreamFunctionalBlock == null || myDownstreamFunctionalBlock == null)
            {
                result = false;
            }
            else if (myUpstreamFunctionalBlock.Id == myDownstreamFunctionalBlock.Id)
            {
                result = false;
            }
            else if (!isReconnection)
            {
                // Coupler links need a free Coupler terminal downstream instead of an input.
                // Reconnection skips the free-terminal checks, because the terminals are already
                // in use.
                if (!myDownstreamFunctionalBlock.HasFreeTerminal(TerminalType.Coupler))
                {
                    result = false;
                }
                else if (!myUpstreamFunctionalBlock.HasFreeTerminal(TerminalType.Output))
                {
                    result = false;
                }
            }

            if (result == true)
            {
                // check the manual that authorizes or not the connection between both nature of blocks
                result = IsConnectionPossibleBetweenBlocks(myUpstreamFunctionalBlock.BlockType, myDownstreamFunctionalBlock.BlockType);
            }

            if (myDownstreamFunctionalBlock != null && myDownstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.BTSDistribution)
            {
                DistributionBlock theDistrib = myDownstreamFunctionalBlock as DistributionBlock;
                if (theDistrib != null)
                {
                    NetBtsDistribution theNetbtsDistrib = theDistrib.DistributionItem as NetBtsDistribution;
                    if (theNetbtsDistrib != null && theNetbtsDistrib.AllTerminals.GetFirstConnectedTerminal(TerminalType.Input) != null)
                    {
                        result = false;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Check if connection is possible between two block
        /// </summary>
        /// <param name="myUpstreamFunctionalBlock">Upstream functional block</param>
        /// <param name="myDownstreamFunctionalBlock">Downstream functional block</param>
        /// <returns>Is connecion possible</returns>
        public static bool IsConnectionPossibleBetweenBlocks(FunctionalBlockTypeEnumeration myUpstreamFunctionalBlock, FunctionalBlockTypeEnumeration myDownstreamFunctionalBlock)
        {
            // Anything not listed in the authorisation table is refused.
            bool result = false;
            myUpstreamFunctionalBlock = TableNature(myUpstreamFunctionalBlock);
            myDownstreamFunctionalBlock = TableNature(myDownstreamFunctionalBlock);

            // The table is directional. An upstream type missing from it allows nothing, and A to
            // B being allowed does not imply B to A.
            if (_authorizedFunctionalBlockConnectionDictionary.Keys.Contains(myUpstreamFunctionalBlock))
            {
                foreach (FunctionalBlockTypeEnumeration anAuthorizedFunctionalBlock in _authorizedFunctionalBlockConnectionDictionary[myUpstreamFunctionalBlock])
                {
                    if (anAuthorizedFunctionalBlock == myDownstreamFunctionalBlock)
                    {
                        // The search stops at the first match, so duplicate entries in the list
                        // have no effect.
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }
    }
}
