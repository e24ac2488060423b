using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// Defines a use case when connecting two components together
    /// </summary>
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        /// <summary>
	    /// Must be implemented by every concrete use
	    /// case class.
	    /// </summary>
        protected virtual bool UseCaseTreatment(FunctionalBlock fromFunctionalBlockToConnect, TerminalType fromTerminalType, Guid fromTerminalId, FunctionalBlock toFunctionalBlockToConnect, TerminalType toTerminalType, Guid toTerminalId)
        {
            // Both blocks are required. Null input throws before any state changes or cleanup.
            if (fromFunctionalBlockToConnect == null)
            {
                throw new ArgumentNullException("fromFunctionalBlockToConnect");
            }
            if (toFunctionalBlockToConnect == null)
            {
                throw new ArgumentNullException("toFunctionalBlockToConnect");
            }
            bool isConnectionValid = true;

            try
            {
                // Without connection information or both resolved terminals, nothing is linked and
                // the use case reports failure through the soft path.
                if (_connectionInformation != null
                && _upstreamTerminal != null && _downstreamTerminal != null)
                {

                    DistributionBlock distributionBlockConnect = _connectionInformation.DownstreamFunctionalBlock as DistributionBlock;
                    // Busbar sharing rules are checked only when sharing is available and
                    // requested. Otherwise the link is built without these checks.
                    if (MutualisationAvaiable && analyzeMutualisation)
                    {
                        SourceBlock sourceBlockConnect = _connectionInformation.UpstreamFunctionalBlock as SourceBlock;
                        InterconnectionBlock interconnectionBlockConnect = _connectionInformation.UpstreamFunctionalBlock as InterconnectionBlock;
                        // A source or interconnection block feeding a busbar distribution block
                        // must pass the busbar sharing check.
                        if (distributionBlockConnect != null && distributionBlockConnect.DistributionItem is NetBusbar
                            && (sourceBlockConnect != null || interconnectionBlockConnect != null))
                        {
                            if (CheckPossibleMutualisationOnBusbarConnection(distributionBlockConnect, _connectionInformation.UpstreamFunctionalBlock) == false)
                            {
                                isConnectionValid = false;
                            }
                        }
                        else
                        {
                            DistributionBlock upStreamDistributionBlockConnect = _connectionInformation.UpstreamFunctionalBlock as DistributionBlock;
                            CouplerBlock coupleurBlockConnect = _connectionInformation.DownstreamFunctionalBlock as CouplerBlock;
                            // The coupler branch applies only when a busbar distribution block
                            // feeds a coupler block.
                            if (upStreamDistributionBlockConnect != null && upStreamDistributionBlockConnect.DistributionItem is NetBusbar &&
                                coupleurBlockConnect != null)
                            {
                                // A sharing coupler uses its own busbar rule. A plain coupler is
                                // checked switch by switch, once per exploitation mode.
                                if (coupleurBlockConnect.IsMutualizer)
                                {
                                    if (!CheckPossibleMutualisationForCoulperConnectionOnBusbar(coupleurBlockConnect, upStreamDistributionBlockConnect))
                                    {
                                        isConnectionValid = false;
                                    }
                                }
                                else
                                {
                                    ICouplable fromElectricalComponents = upStreamDistributionBlockConnect.DistributionItem as ICouplable;
                                    ICouplable toElectricalComponents = null;
                                    // The coupler side stays null when neither coupler terminal is
                                    // connected, and then the coupling check below is skipped.
                                    if (coupleurBlockConnect.FirstCouplerTerminal.ConnectedConnection != null)
                                        toElectricalComponents = coupleurBlockConnect.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupleurBlockConnect.FirstCouplerTerminal).OwnerComponent as ICouplable;

                                    // If both coupler terminals are connected, the second one
                                    // wins, so the coupling check only ever tests against the
                                    // component on the second terminal.
                                    if (coupleurBlockConnect.SecondCouplerTerminal.ConnectedConnection != null)
                                        toElectricalComponents = coupleurBlockConnect.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupleurBlockConnect.SecondCouplerTerminal).OwnerComponent as ICouplable;

                                    if (fromElectricalComponents != null && toElectricalComponents != null)
                                    {
                                        ElectricalNetworkComponent CouplerSwitch = coupleurBlockConnect.FirstSwitchItem;
                                        if (CouplerSwitch != null)
                                        {
                                            foreach (var item in CouplerSwitch.ExploitationElectricalComponentDictionary.Values)
                                            {
                                                IExploitationSwitchCoordinated exploitationSwitchItem = (IExploitationSwitchCoordinated)item;
                                                // Only exploitation modes where the coordinator has
                                                // the coupler closed matter. If any such mode cannot
                                                // be closed between the two couplables, the
                                                // connection is rejected.
                                                if (coupleurBlockConnect.OwnedCoordinator.IsClosed(exploitationSwitchItem.ExploitationModeId))
                                                {
                                                    //Try to close the coupling between two components in all cases (FromElectricalComponents and toElectricalComponent)
                                                    if (NetCouplingSwitchCoordinator.CannotCloseSwitchBetweenCouplables(exploitationSwitchItem, coupleurBlockConnect, fromElectricalComponents, toElectricalComponents))
                                                        isConnectionValid = false;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // If the UPS is source of the FB with interconnection, and there is a protection the protection will be removed
                        if (_connectionInformation.UpstreamFunctionalBlock is DistributionBlock)
                        {
                            DistributionBlock upStreamDistributionBlockConnect = _connectionInformation.UpstreamFunctionalBlock as DistributionBlock;
                            FunctionalBlock fb = _connectionInformation.DownstreamFunctionalBlock;
                            // The downstream block is cast to IHasFirstLVSwitchgear without a type
                            // check, so every block reachable here must implement it.
                            if (((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem != null)
                            {
                                if (((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.CircuitBreaker)
                                {
                                    if (((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem is NetCircuitBreaker)
                                    {
                                        NetCircuitBreaker CBconnect = ((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem as NetCircuitBreaker;
                                        if (CBconnect != null)
                                        {
                                            // The warning applies only when the breaker's choice
                                            // is IcuSetManually and it is fed from a busbar.
                                            if (CBconnect.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.IcuSetManually.ToString()
                                                && upStreamDistributionBlockConnect != null && upStreamDistributionBlockConnect.DistributionItem is NetBusbar)
                                            {
                                                bool isMutualisation = false;
                                                Collection<Terminal> fromTerminals = new Collection<Terminal>();
                                                NetBusbar fromBusbar = upStreamDistributionBlockConnect.DistributionItem as NetBusbar;
                                                if (fromBusbar == null)
                                                {
                                                    throw new ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");
                                                }
                                                //If the busbar has other components, they must not have one block with an instance number >1
                                                foreach (ICouplable couplable in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(fromBusbar))
                                                {
                                                    foreach (var item in couplable.AllTerminals.Values)
                                                    {
                                                        fromTerminals.Add(item);
                                                    }
                                                }
                                                foreach (var terminal in fromTerminals)
                                                {
                                                    // Once one synchronised source is found, the
                                                    // remaining terminals no longer change the result.
                                                    if (terminal.Type == TerminalType.Input
                                                        && !isMutualisation && terminal.ConnectedConnection != null)
                                                    {
                                                        Terminal oppositeTerminalToTest = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                                        if (oppositeTerminalToTest != null)
                                                        {
                                                            SourceBlock sourceBlock = oppositeTerminalToTest.OwnerFunctionalBlock as SourceBlock;
                                                            if (sourceBlock != null)
                                                            {
                                                                // A source whose manager synchronises more than one
                                                                // block means the busbar is shared.
                                                                if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                                                {
                                                                    isMutualisation = true;
                                                                    break; // No protection exist because a mutualisation is in place
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                if (isMutualisation)
                                                {
                                                    // This is only a toast warning. It does not set
                                                    // isConnectionValid, so the connection still goes
                                                    // ahead.
                                                    LocalizedMessage noProtectionNotApplicableMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.NoProtectionIsNotApplicable", ParentController.MessagesLocalizer);
                                                    MessagesNotifier.Instance.Notify(MessageBehavior.Toast, noProtectionNotApplicableMessage);
                                                }
                                            }
                                        }
                                    }
                                }
                                if (((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.FuseCombinationUnit)
                                {
                                    if (((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem is NetFuseCombinationUnit)
                                    {
                                        NetFuseCombinationUnit fuseConnect = ((IHasFirstLVSwitchgear)fb).FirstLVSwitchgearItem as NetFuseCombinationUnit;
                                        if (fuseConnect != null)
                                        {
                                            // Same rule as for a circuit breaker, applied to a
                                            // fuse combination unit.
                                            if (fuseConnect.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.IcuSetManually.ToString()
                                                && upStreamDistributionBlockConnect != null && upStreamDistributionBlockConnect.DistributionItem is NetBusbar)
                                            {
                                                bool isMutualisation = false;
                                                Collection<Terminal> fromTerminals = new Collection<Terminal>();
                                                NetBusbar fromBusbar = upStreamDistributionBlockConnect.DistributionItem as NetBusbar;
                                                if (fromBusbar == null)
                                                {
                                                    throw new ArgumentException("Must be a NetBusbar DistributionBlock", "toDistributionBlock");
                                                }
                                                //If the busbar has other components, they must not have one block with an instance number >1
                                                foreach (ICouplable couplable in CouplingManager.GetAllCouplableMutualizerAttachedToGivenCouplable(fromBusbar))
                                                {
                                                    foreach (var item in couplable.AllTerminals.Values)
                                                    {
                                                        fromTerminals.Add(item);
                                                    }
                                                }
                                                foreach (var terminal in fromTerminals)
                                                {
                                                    if (terminal.Type == TerminalType.Input
                                                        && !isMutualisation && terminal.ConnectedConnection != null)
                                                    {
                                                        Terminal oppositeTerminalToTest = terminal.ConnectedConnection.FindOppositeTerminal(terminal);
                                                        if (oppositeTerminalToTest != null)
                                                        {
                                                            SourceBlock sourceBlock = oppositeTerminalToTest.OwnerFunctionalBlock as SourceBlock;
                                                            if (sourceBlock != null)
                                                            {
                                                                // A source whose manager synchronises more than one
                                                                // block means the busbar is shared.
                                                                if (sourceBlock.ParentManager.SynchronizedFunctionalBlocks.Count > 1)
                                                                {
                                                                    isMutualisation = true;
                                                                    break; // No protection exist because a mutualisation is in place
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                if (isMutualisation)
                                                {
                                                    // This is only a toast warning. It does not set
                                                    // isConnectionValid, so the connection still goes
                                                    // ahead.
                                                    LocalizedMessage noProtectionNotApplicableMessage = new LocalizedMessage("CTRL.USECASE.NETWORK.CONNECT.ERROR.NoProtectionIsNotApplicable", ParentController.MessagesLocalizer);
                                                    MessagesNotifier.Instance.Notify(MessageBehavior.Toast, noProtectionNotApplicableMessage);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // The interconnection protection adjustments run only for a connection
                        // that passed the checks above.
                        if (isConnectionValid)
                        {
                            // Downstream Block transition "No protection" in interconnection block for load block connection
                            if (_connectionInformation.UpstreamFunctionalBlock is UpsBlock && _connectionInformation.DownstreamFunctionalBlock is InterconnectionBlock
                                && ((IHasFirstLVSwitchgear)_connectionInformation.DownstreamFunctionalBlock).FirstLVSwitchgearItem != null)
                            {
                                // The true argument is used when the interconnection is downstream
                                // of the UPS, and false when it is upstream.
                                if (((IHasFirstLVSwitchgear)_connectionInformation.DownstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType
                                        == ElectricalNetworkComponentTypeEnumeration.CircuitBreaker || ((IHasFirstLVSwitchgear)_connectionInformation.DownstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                                {
                                    (_connectionInformation.DownstreamFunctionalBlock as InterconnectionBlock).RemoveNoProtectionToInterConnectionBlock(true);
                                }
                                if (((IHasFirstLVSwitchgear)_connectionInformation.DownstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType
                                        == ElectricalNetworkComponentTypeEnumeration.FuseCombinationUnit || ((IHasFirstLVSwitchgear)_connectionInformation.DownstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                                {
                                    (_connectionInformation.DownstreamFunctionalBlock as InterconnectionBlock).RemoveNoProtectionToInterConnectionBlock(true);
                                }
                            }
                            // If the UPS is source and load of the interconnection, and there is a protection the protection will be removed
                            if (_connectionInformation.DownstreamFunctionalBlock is UpsBlock && _connectionInformation.UpstreamFunctionalBlock is InterconnectionBlock
                                && ((IHasFirstLVSwitchgear)_connectionInformation.UpstreamFunctionalBlock).FirstLVSwitchgearItem != null)
                            {
                                // The false argument is used when the interconnection is upstream
                                // of the UPS.
                                if (((IHasFirstLVSwitchgear)_connectionInformation.UpstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType
                                        == ElectricalNetworkComponentTypeEnumeration.CircuitBreaker || ((IHasFirstLVSwitchgear)_connectionInformation.UpstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetCircuitBreaker)
                                {
                                    (_connectionInformation.UpstreamFunctionalBlock as InterconnectionBlock).RemoveNoProtectionToInterConnectionBlock(false);
                                }
                                if (((IHasFirstLVSwitchgear)_connectionInformation.UpstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType
                                        == ElectricalNetworkComponentTypeEnumeration.FuseCombinationUnit || ((IHasFirstLVSwitchgear)_connectionInformation.UpstreamFunctionalBlock).FirstLVSwitchgearItem.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetFuseCombinationUnit)
                                {
                                    (_connectionInformation.UpstreamFunctionalBlock as InterconnectionBlock).RemoveNoProtectionToInterConnectionBlock(false);
                                }
                            }
                        }
                    }
                    if (isConnectionValid)
                    {
                        // Voltage is aligned only when both terminals carry a nonzero Vr and they
                        // differ. Zero on either side means nothing is set yet, so no overwrite
                        // happens. For example, an upstream of 400 and a downstream of 230 push
                        // 230 onto every voltage source found downstream of the upstream terminal.
                        if (_upstreamTerminal.Vr != 0 && _downstreamTerminal.Vr != 0 && _downstreamTerminal.Vr != _upstreamTerminal.Vr)
                        {
                            NetworkScanResult netWorkScanResult = Propagate.GetFirstVoltageSource(ParentController.CurrentProject.CurrentElectricalNetwork, _upstreamTerminal, NetworkLookDirectionEnumeration.Downstream);
                            // An empty scan leaves voltages untouched.
                            if (netWorkScanResult.ElectricalNetworkComponentDictionary.Count > 0)
                            {
                                foreach (ElectricalNetworkComponent component in netWorkScanResult.ElectricalNetworkComponentDictionary.Values)
                                {
                                    component.ElectricalComponent.Vr.Value = _downstreamTerminal.Vr;
                                }
                            }
                        }
                        //Set Earthing System Arrangement with Upstream not set to "Intelligent" 
                        if (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.DistributionBlockInterconnection
                            && !_connectionInformation.DownstreamFunctionalBlock.IsCouplerBlock()
                            && _connectionInformation.DownstreamFunctionalBlock.SortedElectricalComponents().Count == 1)
                        {
                            NetInterconnectionSwitch destination = (_connectionInformation.DownstreamFunctionalBlock.SortedElectricalComponents()[_connectionInformation.DownstreamFunctionalBlock.SortedElectricalComponents().Count - 1]) as NetInterconnectionSwitch;
                            if (destination != null)
                            {
                                // The downstream switch takes its earthing arrangement from the
                                // switch side instead of computing it.
                                destination.ElectricalComponent.SystemEarthingArrangement.InputMode = InputMode.SwitchSide;
                            }
                        }
                        //Set Earthing System Arrangement with Downstream not set to "Intelligent" 
                        if (_connectionInformation.DownstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.DistributionBlockInterconnection
                            && !_connectionInformation.UpstreamFunctionalBlock.IsCouplerBlock()
                            && _connectionInformation.UpstreamFunctionalBlock.SortedElectricalComponents().Count == 1)
                        {
                            NetInterconnectionSwitch source = (_connectionInformation.UpstreamFunctionalBlock.SortedElectricalComponents()[_connectionInformation.UpstreamFunctionalBlock.SortedElectricalComponents().Count - 1]) as NetInterconnectionSwitch;
                            if (source != null)
                            {
                                // The upstream switch takes its earthing arrangement from the load
                                // side.
                                source.ElectricalComponent.SystemEarthingArrangement.InputMode = InputMode.LoadSide;
                            }
                        }

                        // Change the distance from origin when the distribution type feeders is changed when UPS is the upstream
                        if (_connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.DistributionBlockDistribution
                            || _connectionInformation.UpstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.DistributionBlockMosDistribution)
                        {
                            DistributionBlock upstreamDistribution = _connectionInformation.UpstreamFunctionalBlock as DistributionBlock;
                            if (upstreamDistribution != null)
                            {
                                NetBtsDistribution btsDistribution = upstreamDistribution.DistributionItem as NetBtsDistribution;
                                NetCircuitBreaker cb = _connectionInformation.DownstreamFunctionalBlock.FirstInputTerminal.OwnerComponent as NetCircuitBreaker;
                                NetFuseCombinationUnit fuse = _connectionInformation.DownstreamFunctionalBlock.FirstInputTerminal.OwnerComponent as NetFuseCombinationUnit;
                                // Feeder distribution types are compared through their string
                                // forms. Cumulative reactive makes the distance from origin
                                // applicable, and each feeder makes it not applicable.
                                if (btsDistribution.ElectricalComponent.FeedersDistribution.ToString() == Feedersdistributiontypeof.CumulativeReactive.ToString())
                                {
                                    // If Distribution Block is BTS - type feeder distribution is set to cumulative reactive then UC is applicable
                                    if (cb != null && cb.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.Custom)
                                    {
                                        cb.ElectricalComponent.DistanceFromOrigin.IsApplicable = true;
                                    }
                                    else if (fuse != null)
                                    {
                                        fuse.ElectricalComponent.DistanceFromOrigin.IsApplicable = true;
                                    }
                                }
                                else if (btsDistribution.ElectricalComponent.FeedersDistribution.ToString() == Feedersdistributiontypeof.EachFeeder.ToString())
                                {
                                    if (cb != null)
                                    {
                                        cb.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                                    }
                                    else if (fuse != null)
                                    {
                                        fuse.ElectricalComponent.DistanceFromOrigin.IsApplicable = false;
                                    }
                                }
                            }
                        }

                        //Connection creation 
                        Connection newConnection = new Connection(_upstreamTerminal, _downstreamTerminal);

                        //Init newConnection elecricstyProperty 
                        ParentController.InitializeComponentElectricalPropertiesDelegate(newConnection);

                        // Source power is read before the new connection is added to the network,
                        // so the balancer gets the power flow as it was before this link existed.
                        ThreePhasesElectricalPower powerFlow = Propagate.ReadSourceThreePhasePower(fromFunctionalBlockToConnect.OwnerElectricalNetwork, _upstreamTerminal);

                        // The connection joins the network only after its electrical properties
                        // are initialised, so propagation triggered by the add sees a fully set-up
                        // connection.
                        ParentController.CurrentProject.CurrentElectricalNetwork.Add(newConnection);

                        // Phase balancing needs the connection already in the network and the
                        // power captured beforehand, so these three steps must stay in this order.
                        PhaseBalancer phaseBalance = new NewConnectionPhaseBalancer(newConnection, powerFlow);
                        phaseBalance.BalancePhase();

                        // The upstream block is preferred. The downstream block is used only when
                        // the upstream one is not a distribution block.
                        DistributionBlock distributionBlockDefine = fromFunctionalBlockToConnect as DistributionBlock;
                        if (distributionBlockDefine == null)
                        {
                            distributionBlockDefine = toFunctionalBlockToConnect as DistributionBlock;
                        }

                        if (distributionBlockDefine != null)
                        {
                            Busbar busbarDistribution = distributionBlockDefine.DistributionItem.ElectricalComponent as Busbar;
                            if (busbarDistribution != null)
                            {
                                string oldEarthingSystem = busbarDistribution.EquipotentialBoundingTypeOf.Value;
                                // A bonded busbar is left as it is, and only items that must
                                // have equipotential bonding are switched to it.
                                if (oldEarthingSystem != EarthConnectionTypeOfEnumeration.EquipotentialBounding.ToString()
                                && distributionBlockDefine.DistributionItem.MustHaveEquipotentialBounding())
                                {
                                    string equipotentialBoundingDisplayedValue = busbarDistribution.EquipotentialBoundingTypeOf.DisplayedValue;
                                    bool isEquipotentialLocked = busbarDistribution.EquipotentialBoundingTypeOf.IsLocked;
                                    // A locked value is unlocked just long enough to write Custom.
                                    // It is not locked again here.
                                    if (isEquipotentialLocked)
                                    {
                                        busbarDistribution.EquipotentialBoundingTypeOf.WriteIsLockedValue(false);
                                    }
                                    busbarDistribution.EquipotentialBoundingTypeOf.Value = EarthConnectionTypeOfEnumeration.EquipotentialBounding.ToString();
                                    if (isEquipotentialLocked)
                                    {
                                        // The user is told only when the locked value actually
                                        // changed what is displayed. The old displayed value is
                                        // passed for comparison.
                                        if (busbarDistribution.EquipotentialBoundingTypeOf.DisplayedValue != equipotentialBoundingDisplayedValue)
                                        {
                                            SendUseCaseMessage("CTRL.USECASE.COMPONENT.BUSBAR.EquipotentialBounding.EarthingSystemLockedSourceChanged",
                                                distributionBlockDefine.DistributionItem.Name, busbarDistribution.EquipotentialBoundingTypeOf, ElectricalPropertyBuilder.Build(equipotentialBoundingDisplayedValue));
                                        }
                                    }
                                }
                            }
                        }

                        // Both scans start from the upstream terminal after the connection exists,
                        // so they include sources reached through the new link.
                        NetworkScanResult firstSEASource = Propagate.GetUpstreamFirstSEASource(_upstreamTerminal);

                        NetworkScanResult allSeaSources = Propagate.GetAllSEASource(_upstreamTerminal);

                        IConnectedToEquipotentialBounding connectedToEquipotentialBounding = null;
                        // Starts at Double.MaxValue so the first bondable source found always
                        // becomes the current minimum. If none is found, no Ra is copied below.
                        double minimalResistance = Double.MaxValue;
                        // Picks the lowest Ra among all earthing sources that are not the first
                        // upstream one. A source is skipped only when it matches every
                        // first-source id, because any non-matching pair lets it through.
                        foreach (ElectricalNetworkComponent allSeaSourcesComponent in allSeaSources.ElectricalNetworkComponentDictionary.Values)
                        {
                            foreach (ElectricalNetworkComponent firstSEASourceComponent in firstSEASource.ElectricalNetworkComponentDictionary.Values)
                            {
                                if (allSeaSourcesComponent.Id != firstSEASourceComponent.Id)
                                {
                                    IConnectedToEquipotentialBounding temporaryConnectedToEquipotentialBounding = allSeaSourcesComponent.ElectricalComponent as IConnectedToEquipotentialBounding;
                                    if (temporaryConnectedToEquipotentialBounding != null && minimalResistance > temporaryConnectedToEquipotentialBounding.Ra.Value)
                                    {
                                        minimalResistance = temporaryConnectedToEquipotentialBounding.Ra.Value;
                                        connectedToEquipotentialBounding = temporaryConnectedToEquipotentialBounding;
                                    }
                                }
                            }
                        }
                        // Copies the chosen minimal Ra onto every other earthing source. The break
                        // stops after the first non-matching first-source entry, so each component
                        // gets SetRaToComponents at most once.
                        foreach (ElectricalNetworkComponent allSeaSourcesComponent in allSeaSources.ElectricalNetworkComponentDictionary.Values)
                        {
                            foreach (ElectricalNetworkComponent firstSEASourceComponent in firstSEASource.ElectricalNetworkComponentDictionary.Values)
                            {
                                if (allSeaSourcesComponent.Id != firstSEASourceComponent.Id && connectedToEquipotentialBounding != null)
                                {
                                    UseCaseChangePropertyPowerTransformer.SetRaToComponents(this, allSeaSourcesComponent, connectedToEquipotentialBounding.Ra.Value, connectedToEquipotentialBounding.Ra.ShortLabel,
                                        connectedToEquipotentialBounding.Ra.DisplayedValue);
                                    break;
                                }
                            }
                        }

                        // Refresh the polarity of the terminal of Surge Protector from source block
                        if (toFunctionalBlockToConnect is SurgeArresterBlock && 
                            fromFunctionalBlockToConnect is DistributionBlock && 
                            fromFunctionalBlockToConnect.FirstInputTerminal != null)
                        {
                            //harmonize the polarity between the distribution block (upstream) and surge protector block (downstream) 
                            toFunctionalBlockToConnect.FirstInputTerminal.Polarity = fromFunctionalBlockToConnect.FirstInputTerminal.Polarity;
                            (toFunctionalBlockToConnect as SurgeArresterBlock).SurgeItem.ElectricalComponent.Polarity.Value = fromFunctionalBlockToConnect.FirstInputTerminal.Polarity.ToString();
                        }

                        LoadBlock loadBlock = toFunctionalBlockToConnect as LoadBlock;
                        if(loadBlock != null)
                        {
                            if (loadBlock.LoadItem is NetSocket || loadBlock.LoadItem is NetLighting)
                            {
                                string selectedRegulationArea = ElectricalResourcesResources.Instance.RegulationAreaSetting;
                                // The generator earthing reset applies only under the FranceNfc,
                                // BelgiumNfc and SpainCenelec regulation areas.
                                if (selectedRegulationArea == "FranceNfc" || selectedRegulationArea == "BelgiumNfc"
                                    || selectedRegulationArea == "SpainCenelec")
                                {
                                    // Reset the diversity factor in case of upstream is a GENERATOR 
                                    if (_upstreamTerminal.SEA == SystemEarthingArrangementEnumeration.Generator && loadBlock.SwitchgearItem != null)
                                    {
                                        _downstreamTerminal.SEA = SystemEarthingArrangementEnumeration.GeneratorDownstreamElementsSEAMatchingLocation;
                                        _downstreamTerminal.OwnerComponent.DoPropagate(null, PropagationTypeEnumeration.ElectricalPropertyHierarchySEA,
                                            _downstreamTerminal);
                                    }
                                }
                            }
                        }

                        InterconnectionBlock interconnectionBlock = toFunctionalBlockToConnect as InterconnectionBlock;
                        bool isLocked = false;
                        // The lock is read from the first switchgear of the interconnection. That
                        // item's component is cast to Switchgear without a null check.
                        if (interconnectionBlock != null && interconnectionBlock.FirstSwitchgearItem != null)
                            isLocked = ((Switchgear)interconnectionBlock.FirstSwitchgearItem.ElectricalComponent).ISizePhaseUser.IsLocked;
                        if (interconnectionBlock != null && isLocked)
                        {
                            // The last component of the interconnection is treated as its output
                            // device.
                            ElectricalNetworkComponent finalComponent = interconnectionBlock.ElectricalComponents.Values.Last();

                            foreach (ExploitationElectricalNetworkComponent exploitationComponent in finalComponent.ExploitationElectricalComponentDictionary.Values)
                            {
                                if (finalComponent is NetCircuitBreaker || finalComponent is NetFuseCombinationUnit)
                                {
                                    // Ir is synchronised only in exploitation modes where the
                                    // output breaker or fuse is closed. The user phase size is
                                    // copied to both the output device and the first switchgear.
                                    if (((IExploitationSwitchCoordinated)exploitationComponent).IsClosed.Value == true)
                                    {
                                        finalComponent.ElectricalComponent.Ir.Value = ((Switchgear)interconnectionBlock.FirstSwitchgearItem.ElectricalComponent).ISizePhaseUser.Value;
                                        interconnectionBlock.FirstSwitchgearItem.ElectricalComponent.Ir.Value = finalComponent.ElectricalComponent.Ir.Value;
                                    }
                                }
                            }

                            // The terminal at index 1 is taken as the output. When it is free,
                            // power demand is refreshed and earthing data is pushed from the input
                            // terminal at index 0.
                            if (finalComponent.AllTerminals.Values.ElementAt(1).ConnectedConnection == null)
                            {
                                List<Terminal> termFrom = new List<Terminal>();
                                termFrom.Add(finalComponent.AllTerminals.Values.ElementAt(0));

                                foreach (ExploitationElectricalNetworkComponent exploitationComponent in finalComponent.ExploitationElectricalComponentDictionary.Values)
                                {
                                    exploitationComponent.UpdatePowerDemand(true);

                                    // Terminal earthing is propagated before the property
                                    // hierarchy, once per exploitation mode.
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, exploitationComponent.ExploitationModeId, PropagationTypeEnumeration.TerminalSEA, termFrom);
                                    Propagate.DoPropagateToOppositeConnectedTerminal(ParentController.CurrentProject.CurrentElectricalNetwork, exploitationComponent.ExploitationModeId, PropagationTypeEnumeration.ElectricalPropertyHierarchySEA, termFrom);
                                }
                            }
                        }

                        // Forcing downstream of transformer to SEA IT Generator
                        if (ElectricalResourcesResources.Instance.RegulationAreaSetting == "BelgiumNfc"
                            && toFunctionalBlockToConnect.FirstInputTerminal != null
                            && toFunctionalBlockToConnect.FirstInputTerminal.Polarity == PolarityEnumeration._3PN)
                        {
                            // For Transformer Belgium, force SEA downstream = SEA IT 
                            if(_upstreamTerminal.SEA==SystemEarthingArrangementEnumeration.Generator)
                            {
                                _downstreamTerminal.SEA = SystemEarthingArrangementEnumeration.GeneratorDownstreamElementsSEAMatchingLocation;
                            }
                            _downstreamTerminal.OwnerComponent.DoPropagate(null, PropagationTypeEnumeration.ElectricalPropertyHierarchySEA,
                                            _downstreamTerminal);
                        }
                    }
                }
                else
                {
                    // If exception is soft
                    isConnectionValid = false;
                }
            }
            catch (Exception)
            {
                // On a hard failure, terminals left without a connection are cleaned up before the
                // exception is rethrown, so the diagram is not left with dangling terminals.
                RemoveFreeConnectionTerminals();
                // The exception will be treated at use case level
                throw;
            }

            // A rejected connection with no exception takes the same cleanup path as a thrown one.
            if (isConnectionValid != true)
            {
                // If exception is soft then remove the connections
                RemoveFreeConnectionTerminals();
            }

            // Ghost switchboards are cleared on success and on soft failure. A thrown exception
            // skips this step.
            ParentController.CurrentProject.CurrentElectricalNetwork.RemoveGhostSwicthboards();

            return isConnectionValid;
        }
    }
}
