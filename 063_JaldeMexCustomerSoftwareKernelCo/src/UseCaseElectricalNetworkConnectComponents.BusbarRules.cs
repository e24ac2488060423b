using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkSelectivity;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation;
using System.Windows.Media.Effects;
using System.Windows.Media.Animation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    public partial class UseCaseElectricalNetworkConnectComponents : NetworkUseCase
    {
        #region Instance
        #region Builder
        /// <summary>
        /// Orders a requested link by terminal type so the result always names which block feeds
        /// which. The from side is upstream when its terminal is an Output, or a Coupling paired
        /// with an Input or Coupler. Otherwise the to side is upstream. Any pairing not listed,
        /// including Input to Input, returns with OkFlag left at its default value.
        /// </summary>
        private static ConnectionInformation BuildConnectionInformation(FunctionalBlock fromFunctionalBlockToConnect, TerminalType fromConnectionType, FunctionalBlock toFunctionalBlockToConnect, TerminalType toConnectionTypeToConnect)
        {

            ConnectionInformation newConnectionInformation = new ConnectionInformation();
            switch (fromConnectionType)
            {
                case TerminalType.Output:
                    if (toConnectionTypeToConnect == TerminalType.Input || toConnectionTypeToConnect == TerminalType.Unknown)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    else if (toConnectionTypeToConnect == TerminalType.DirectUpsInput)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToDirectUpsInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    else if (toConnectionTypeToConnect == TerminalType.Coupling && !(toFunctionalBlockToConnect is ICoupler))
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    else if (toConnectionTypeToConnect == TerminalType.Coupler || toConnectionTypeToConnect == TerminalType.InputCoupler || (toConnectionTypeToConnect == TerminalType.Coupling && toFunctionalBlockToConnect is ICoupler))
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToCoupler;
                        newConnectionInformation.OkFlag = true;
                    }
                    break;

                case TerminalType.Input:
                    // Input accepts Output or Coupling but never Coupler or another Input,
                    // so those pairs come back unmarked.
                    if (toConnectionTypeToConnect == TerminalType.Output || toConnectionTypeToConnect == TerminalType.Coupling)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    break;

                case TerminalType.DirectUpsInput:
                    if (toConnectionTypeToConnect == TerminalType.Output || toConnectionTypeToConnect == TerminalType.Coupling)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToDirectUpsInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    break;

                case TerminalType.Coupler:
                    if (toConnectionTypeToConnect == TerminalType.Output || toConnectionTypeToConnect == TerminalType.Coupling)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToCoupler;
                        newConnectionInformation.OkFlag = true;
                    }
                    break;
                // Coupling against Coupling matches no branch here, so the link is left unmarked.
                case TerminalType.Coupling:
                    if (toConnectionTypeToConnect == TerminalType.Output)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    else if (toConnectionTypeToConnect == TerminalType.Input)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToInput;
                        newConnectionInformation.OkFlag = true;
                    }
                    else if (toConnectionTypeToConnect == TerminalType.Coupler)
                    {
                        newConnectionInformation.UpstreamFunctionalBlock = fromFunctionalBlockToConnect;
                        newConnectionInformation.DownstreamFunctionalBlock = toFunctionalBlockToConnect;
                        newConnectionInformation.theConnectionCategory = ConnectionInformation.ConnectionCategoryEnumeration.ConnectionOutputToCoupler;
                        newConnectionInformation.OkFlag = true;
                    }
                    break;
                default:
                    break;
            }

            return newConnectionInformation;
        }
        #endregion Builder


        #region CheckManager

        /// <summary>
        /// Rules check a
        /// </summary>
        /// <param name="netBusbar"></param>
        /// <returns></returns>
        private bool CheckBusbarCouplingConnexionRules(NetBusbar netBusbar)
        {
            // Starts as allowed and is set false only by a rule hit. The first hit sends one
            // message and stops the scan.
            bool resultCheck = true;

            // The busbar is on the downstream side, so the link feeds it. Only a source block may
            // feed a busbar that already has a coupler on one of its outputs.
            if (_connectionInformation.DownstreamFunctionalBlock.ElectricalComponents.ContainsKey(netBusbar.Id))
            {
                if (!(_connectionInformation.UpstreamFunctionalBlock is SourceBlock))
                {
                    foreach (Terminal t in netBusbar.AllTerminals.Values)
                    {
                        if (t.Type == TerminalType.Output && t.ConnectedConnection != null && t.ConnectedConnection.FindOppositeTerminal(t).OwnerFunctionalBlock is CouplerBlock)
                        {
                            //check if source already have coupler
                            SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.OnlySourcesCanConnectCouplableInputs", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                            resultCheck = false;
                            break;
                        }
                    }
                }
            }
            else
            {
                // The busbar is upstream. A coupler may hang only from a busbar whose every
                // connected input goes back to a source block, so any other feeder refuses the
                // coupler.
                if (_connectionInformation.UpstreamFunctionalBlock.ElectricalComponents.ContainsKey(netBusbar.Id))
                {

                    if (_connectionInformation.DownstreamFunctionalBlock is CouplerBlock)
                    {
                        foreach (Terminal t in netBusbar.AllTerminals.Values)
                        {
                            if (t.Type == TerminalType.Input && t.ConnectedConnection != null && !(t.ConnectedConnection.FindOppositeTerminal(t).OwnerFunctionalBlock is SourceBlock))
                            {
                                //check if busbar that want to be coupled is coupler only to a main busbar
                                SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.OnlyMainBusbarAreCouplable", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                                resultCheck = false;
                                break;
                            }
                        }
                    }
                }
            }
            return resultCheck;
        }


        /// <summary>
        /// Rules check b
        /// </summary>
        /// <param name="netBusbar"></param>
        /// <returns></returns>
        private bool CheckBusbarCapacitorConnexionRules(NetBusbar netBusbar)
        {
            bool resultCheck = true;

            // Only a source may feed a busbar that already holds a capacitor on an output.
            if (_connectionInformation.DownstreamFunctionalBlock.ElectricalComponents.ContainsKey(netBusbar.Id))//Input to busbar
            {
                if (!(_connectionInformation.UpstreamFunctionalBlock is SourceBlock))
                {
                    foreach (Terminal t in netBusbar.AllTerminals.Values)
                    {
                        if (t.Type == TerminalType.Output && t.ConnectedConnection != null && t.ConnectedConnection.FindOppositeTerminal(t).OwnerFunctionalBlock is CapacitorBlock)
                        {
                            SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.CapacitorNotConnectedToSouceBusbar", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                            resultCheck = false;
                            break;
                        }
                    }
                }
            }
            else if (_connectionInformation.UpstreamFunctionalBlock.ElectricalComponents.ContainsKey(netBusbar.Id))//Busbar to output
            {
                // Counts capacitors already attached to outputs of the upstream busbar block.
                // Capacitors on the downstream block's outputs and coupling outputs are added after
                // the feeder test passes.
                int capacitorCount = 0;
                foreach (Terminal sourceTerminal in _connectionInformation.UpstreamFunctionalBlock.AllTerminals.Values)
                {
                    if (sourceTerminal.Type == TerminalType.Output && sourceTerminal.ConnectedConnection != null && sourceTerminal.ConnectedConnection.FindOppositeTerminal(sourceTerminal).OwnerFunctionalBlock is CapacitorBlock)
                    {
                        capacitorCount++;
                    }
                    // A new capacitor is refused when any input of the busbar is fed from
                    // something other than a source. The loop breaks at once, so capacitorCount
                    // may be partial, but it is not used after a failure.
                    if (sourceTerminal.Type == TerminalType.Input && sourceTerminal.ConnectedConnection != null && !(sourceTerminal.ConnectedConnection.FindOppositeTerminal(sourceTerminal).OwnerFunctionalBlock is SourceBlock)
                        && _connectionInformation.DownstreamFunctionalBlock is CapacitorBlock)
                    {
                        SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.CapacitorNotConnectedToSouceBusbar", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                        resultCheck = false;
                        break;
                    }
                }

                // The count is used only if the source test passed, so only one message is sent
                // per refused link.
                if (resultCheck)
                {
                    //Shortcutbusbar to input/coupler line
                    foreach (Terminal _terminal in _connectionInformation.DownstreamFunctionalBlock.AllTerminals.Values)
                    {
                        if (_terminal.Type == TerminalType.CouplingOutput || _terminal.Type == TerminalType.Output)
                        {
                            if (_terminal.ConnectedConnection != null && _terminal.ConnectedConnection.FindOppositeTerminal(_terminal).OwnerFunctionalBlock is CapacitorBlock)
                            {
                                capacitorCount++;
                            }
                        }
                    }

                    //Check capacitor unicity
                    if (capacitorCount > 0)
                    {
                        // Any counted capacitor refuses the link when the new downstream block is
                        // itself a capacitor. Otherwise a refusal needs two or more. Example: one
                        // capacitor already on the busbar plus a new capacitor is refused, and one
                        // capacitor alone linked to a plain feeder is allowed.
                        if (_connectionInformation.DownstreamFunctionalBlock is CapacitorBlock || capacitorCount > 1)
                        {
                            SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.OnlyOneCapacitorOnBusbar", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                            resultCheck = false;
                        }
                    }
                }
            }
            return resultCheck;
        }


        /// <summary>
        /// Rules check c
        /// </summary>
        /// <param name="netBusbar"></param>
        /// <returns></returns>
        private bool CheckBusbarSurgeArresterConnexionRules(NetBusbar netBusbar)
        {
            bool resultCheck = true;

            // Check if SPD is enabled
            if (!ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value)
            {
                if (_connectionInformation.DownstreamFunctionalBlock is SurgeArresterBlock)
                {
                    SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.SPDCalculationIsDisabled", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                    resultCheck = false;
                }
            }
            else
            {
                // Only a link from this busbar to a SurgeArrester-typed block is counted. Any
                // other link on a busbar with protection enabled passes.
                if (_connectionInformation.UpstreamFunctionalBlock.ElectricalComponents.ContainsKey(netBusbar.Id) && _connectionInformation.DownstreamFunctionalBlock.BlockType == FunctionalBlockTypeEnumeration.SurgeArrester)
                {
                    int spdCount = 0;
                    foreach (Terminal terminal in _connectionInformation.UpstreamFunctionalBlock.AllTerminals.Values)
                    {
                        // The input's far side is first probed with a ShortCircuitFromLoad scan.
                        // Only when that returns at least one component is a second, Downward scan
                        // run from the same terminal to collect the arresters actually found.
                        if (terminal.Type == TerminalType.Input && terminal.ConnectedConnection != null && Propagate.GetFirstSurgeArrester(_connectionInformation.UpstreamFunctionalBlock.OwnerElectricalNetwork, terminal.ConnectedConnection.FindOppositeTerminal(terminal), NetworkLookDirectionEnumeration.ShortCircuitFromLoad).ElectricalNetworkComponentDictionary.Count >= 1)
                        {
                            //Look for a SurgeArrester
                            NetworkScanResult foundedSpdScanResult = Propagate.GetFirstSurgeArrester(_connectionInformation.UpstreamFunctionalBlock.OwnerElectricalNetwork, terminal.ConnectedConnection.FindOppositeTerminal(terminal), NetworkLookDirectionEnumeration.Downward);
                            if (foundedSpdScanResult.ElectricalNetworkComponentDictionary.Count > 0)
                            {
                                //check if this Spd is connected on this busbar
                                foreach (ElectricalNetworkComponent enc in foundedSpdScanResult.ElectricalNetworkComponentDictionary.Values)
                                {
                                    foreach (Terminal sourceTerminal in enc.OwnerFunctionalBlock.AllTerminals.Values)
                                    {
                                        // Terminals of the arrester's block with no
                                        // ConnectedConnection are skipped. Each match
                                        // whose output side is this busbar adds one to spdCount,
                                        // so an arrester block with two terminals tied to the
                                        // busbar counts twice.
                                        if (sourceTerminal.ConnectedConnection != null && sourceTerminal.ConnectedConnection.NetworkComponentOutput.Id == netBusbar.Id)
                                        {
                                            spdCount++;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Nothing above sets resultCheck false, so this branch always runs.
                    if (resultCheck)
                    {

                        foreach (Terminal _terminal in _connectionInformation.DownstreamFunctionalBlock.AllTerminals.Values)
                        {
                            //Shortcutbusbar to input/coupler line
                            if (_terminal.Type == TerminalType.CouplingOutput || _terminal.Type == TerminalType.Input)
                            {
                                // The same ShortCircuitFromLoad scan is compared against 1 for the
                                // upstream busbar but against 2 here, so a downstream line counts
                                // as carrying a surge arrester only when this scan returns three
                                // or more components.
                                if (_terminal.ConnectedConnection != null && Propagate.GetFirstSurgeArrester(_connectionInformation.DownstreamFunctionalBlock.OwnerElectricalNetwork, _terminal.ConnectedConnection.FindOppositeTerminal(_terminal), NetworkLookDirectionEnumeration.ShortCircuitFromLoad).ElectricalNetworkComponentDictionary.Count > 2)
                                {
                                    spdCount++;
                                }
                            }
                        }

                        //Check SPD unicity
                        if (spdCount > 0)
                        {
                            // Same uniqueness rule as the capacitor check: any counted arrester
                            // refuses a new arrester, and otherwise two or more refuse the link.
                            if (_connectionInformation.DownstreamFunctionalBlock is SurgeArresterBlock || spdCount > 1)
                            {
                                SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.OnlyOneSPDOnBusbar", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                                resultCheck = false;
                            }
                        }
                    }
                }

            }
            return resultCheck;
        }


        /// <summary>
        /// Rules check d
        /// </summary>
        /// <param name="netBts"></param>
        /// <returns></returns>
        private bool CheckBtsSurgeArresterConnexionRules(NetBtsDistribution netBts)
        {
            bool resultCheck = true;

            // Check if SPD is enabled

            if (!ParentController.CurrentProject.CurrentElectricalNetwork.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value)
            {
                if (_connectionInformation.DownstreamFunctionalBlock is SurgeArresterBlock)
                {
                    SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.SPDCalculationIsDisabled", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                    resultCheck = false;
                }
            }
            else
            {
                // Unlike the busbar rule, the downstream block type is not tested here. Any link
                // out of this busway is counted, and non-arrester links fail only when two or more
                // arresters are found.
                if (_connectionInformation.UpstreamFunctionalBlock.ElectricalComponents.ContainsKey(netBts.Id))
                {
                    int spdCount = 0;
                    foreach (Terminal terminal in _connectionInformation.UpstreamFunctionalBlock.AllTerminals.Values)
                    {
                        // Same two-stage probe as the busbar rule: a ShortCircuitFromLoad scan
                        // gates a Downward scan from the same far terminal.
                        if (terminal.Type == TerminalType.Input && terminal.ConnectedConnection != null && Propagate.GetFirstSurgeArrester(_connectionInformation.UpstreamFunctionalBlock.OwnerElectricalNetwork, terminal.ConnectedConnection.FindOppositeTerminal(terminal), NetworkLookDirectionEnumeration.ShortCircuitFromLoad).ElectricalNetworkComponentDictionary.Count >= 1)
                        {
                            //Look for a SurgeArrester
                            NetworkScanResult foundedSpdScanResult = Propagate.GetFirstSurgeArrester(_connectionInformation.UpstreamFunctionalBlock.OwnerElectricalNetwork, terminal.ConnectedConnection.FindOppositeTerminal(terminal), NetworkLookDirectionEnumeration.Downward);
                            if (foundedSpdScanResult.ElectricalNetworkComponentDictionary.Count > 0)
                            {
                                //check if this Spd is connected on this busbar
                                foreach (ElectricalNetworkComponent enc in foundedSpdScanResult.ElectricalNetworkComponentDictionary.Values)
                                {
                                    foreach (Terminal sourceTerminal in enc.OwnerFunctionalBlock.AllTerminals.Values)
                                    {
                                        // Same per-terminal counting as the busbar rule: every
                                        // terminal of the found arrester's block whose connection
                                        // output is this busway adds one to spdCount.
                                        if (sourceTerminal.ConnectedConnection != null && sourceTerminal.ConnectedConnection.NetworkComponentOutput.Id == netBts.Id)
                                        {
                                            spdCount++;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Always true at this point, since the scan above never fails the check.
                    if (resultCheck)
                    {

                        foreach (Terminal _terminal in _connectionInformation.DownstreamFunctionalBlock.AllTerminals.Values)
                        {
                            //Shortcutbusbar to input/coupler line
                            if (_terminal.Type == TerminalType.CouplingOutput || _terminal.Type == TerminalType.Input)
                            {
                                // The downstream threshold is greater than 2, unlike the upstream
                                // test of at least 1. Keep the two thresholds apart unless both
                                // sides are meant to change together.
                                if (_terminal.ConnectedConnection != null && Propagate.GetFirstSurgeArrester(_connectionInformation.DownstreamFunctionalBlock.OwnerElectricalNetwork, _terminal.ConnectedConnection.FindOppositeTerminal(_terminal), NetworkLookDirectionEnumeration.ShortCircuitFromLoad).ElectricalNetworkComponentDictionary.Count > 2)
                                {
                                    spdCount++;
                                }
                            }
                        }

                        //Check SPD unicity
                        if (spdCount > 0)
                        {
                            // One counted arrester refuses a new arrester on this busway, and two
                            // or more refuse any link.
                            if (_connectionInformation.DownstreamFunctionalBlock is SurgeArresterBlock || spdCount > 1)
                            {
                                SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.OnlyOneSPDOnBusbar", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                                resultCheck = false;
                            }
                        }
                    }
                }

            }
            return resultCheck;
        }


        /// <summary>
        /// Rules check e
        /// </summary>
        /// <returns></returns>
        private bool CheckBtsLightingSurgeArresterConnexionRules()
        {
            bool resultCheck = true;
            // Only a SurgeArrester block downstream triggers the refusal. Upstream arresters and
            // every other block pass.
            if (_connectionInformation.DownstreamFunctionalBlock is SurgeArresterBlock)
            {
                SendUseCaseMessage(@"CTRL.USECASE.NETWORK.CONNECT.ERROR.MatrixDontAllowConnection", MessageBehavior.Severity | MessageBehavior.HighSeverity, null);
                resultCheck = false;
            }
            return resultCheck;
        }


        #endregion CheckManager



        #endregion Instance
    }
}
