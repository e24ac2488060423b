using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        /// <summary>
        /// updates the displayed results of the component after the calculation propagation
        /// </summary>
        /// <param name="myCalculationComponent">calculation component whose displayed results are updated</param>
        /// <param name="maxShortCircuitSet">maximum short circuit</param>
        /// <param name="shortCircuitSetUpdated">indicates if the result of the short circuit set was updated</param>
        private void UpdateDisplayResultAfterCalculationPropagation(CalculationComponent myCalculationComponent, ShortCircuitSet maxShortCircuitSet, bool shortCircuitSetUpdated)
        {
            // Each component type below is tested independently by a cast. Every block whose type
            // matches the component runs.
            NetBusbar netBusbar = myCalculationComponent.DesignElectricalNetworkComponent as NetBusbar;

            //--------- short circuit displayed value
            if (netBusbar != null)
            {
                JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.BusbarDisplayResult busbarDisplayedResult = netBusbar.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.BusbarDisplayResult;
                busbarDisplayedResult.Ib.Value = netBusbar.CurrentMaxDemand;
                // The earthing arrangement is stored as text and compared with the enum name.
                // Under IT, its double-fault current If2Min is shown instead of If. Every other arrangement shows If.
                if (netBusbar.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
                {
                    busbarDisplayedResult.IfCurrent.IsApplicable = false;
                    busbarDisplayedResult.If2MinCurrent.IsApplicable = true;
                }
                else
                {
                    busbarDisplayedResult.IfCurrent.IsApplicable = true;
                    busbarDisplayedResult.If2MinCurrent.IsApplicable = false;
                }

                // Only the busbar honours shortCircuitSetUpdated. Ib and the If/If2Min
                // applicability flags are refreshed on every call, but the short-circuit values
                // are copied only when the set was updated. The other component types below copy
                // the set unconditionally.
                if (shortCircuitSetUpdated)
                {
                    busbarDisplayedResult.Ik3max.Value = maxShortCircuitSet.Ik3Max;
                    busbarDisplayedResult.Ik1min.Value = maxShortCircuitSet.Ik1Min;
                    busbarDisplayedResult.IfCurrent.Value = maxShortCircuitSet.If;
                    busbarDisplayedResult.If2MinCurrent.Value = maxShortCircuitSet.If2Min;
                }
            }

            NetBtsLighting netBtsLighting = myCalculationComponent.DesignElectricalNetworkComponent as NetBtsLighting;
            if (netBtsLighting != null)
            {
                JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.BtsDisplayResult btsDisplayResult = netBtsLighting.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.BtsDisplayResult;
                // Values are copied regardless of applicability. IsApplicable only decides which
                // ones are shown, so the hidden field still holds the latest value.
                btsDisplayResult.Ik3max.Value = maxShortCircuitSet.Ik3Max;
                btsDisplayResult.Ik1min.Value = maxShortCircuitSet.Ik1Min;

                if (netBtsLighting.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
                {
                    btsDisplayResult.IfCurrent.IsApplicable = false;
                    btsDisplayResult.If2MinCurrent.IsApplicable = true;
                }
                else
                {
                    btsDisplayResult.IfCurrent.IsApplicable = true;
                    btsDisplayResult.If2MinCurrent.IsApplicable = false;
                }
                
                btsDisplayResult.IfCurrent.Value = maxShortCircuitSet.If;
                btsDisplayResult.If2MinCurrent.Value = maxShortCircuitSet.If2Min;
            }

            // Bts Distribution
            NetBtsDistribution netBtsDistribution = myCalculationComponent.DesignElectricalNetworkComponent as NetBtsDistribution;

            if (netBtsDistribution != null)
            {
                // A distribution is also updated later from the farthest breaker it feeds, through
                // the distance tracking below.
                SetBtsDisplayValue(maxShortCircuitSet, netBtsDistribution);
            }


            // end bts distribution---------------------------

            // load
            NetLoad netLoad = myCalculationComponent.DesignElectricalNetworkComponent as NetLoad;
            if (netLoad != null)
            {
                JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult loadDisplayResult =
                    netLoad.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.LoadDisplayResult;
                // All five values are copied first. The phase-connection switch afterwards only
                // selects which of them apply.
                loadDisplayResult.Ik1Max.Value = maxShortCircuitSet.Ik1Max;
                loadDisplayResult.Ik2Max.Value = maxShortCircuitSet.Ik2Max;
                loadDisplayResult.Ik3Max.Value = maxShortCircuitSet.Ik3Max;
                loadDisplayResult.Ik1Min.Value = maxShortCircuitSet.Ik1Min;
                loadDisplayResult.Ik2Min.Value = maxShortCircuitSet.Ik2Min;

                // Three-phase shows Ik3Max and Ik1Min. The two-phase variants show Ik2Max and
                // Ik2Min. The single-phase variants show Ik1Max and Ik1Min. Any other connection
                // hides all five.
                switch (netLoad.PhaseConnection)
                {
                    case PhaseConnectionEnumeration.ThreePhasesThreeWiresTerre:
                    case PhaseConnectionEnumeration.All:
                        {
                            loadDisplayResult.Ik1Max.IsApplicable = false;
                            loadDisplayResult.Ik2Max.IsApplicable = false;
                            loadDisplayResult.Ik3Max.IsApplicable = true;
                            loadDisplayResult.Ik1Min.IsApplicable = true;
                            loadDisplayResult.Ik2Min.IsApplicable = false;
                            break;
                        }
                    case PhaseConnectionEnumeration.TwoPhasesTwoWiresTerre:
                    case PhaseConnectionEnumeration.TwoPhasesPhasePhaseNoNeutralVoltage230:
                    case PhaseConnectionEnumeration.TwoPhasesThreeWiresTerre:
                    case PhaseConnectionEnumeration.Ph12:
                    case PhaseConnectionEnumeration.Ph23:
                    case PhaseConnectionEnumeration.Ph31:
                        {
                            loadDisplayResult.Ik1Max.IsApplicable = false;
                            loadDisplayResult.Ik2Max.IsApplicable = true;
                            loadDisplayResult.Ik3Max.IsApplicable = false;
                            loadDisplayResult.Ik1Min.IsApplicable = false;
                            loadDisplayResult.Ik2Min.IsApplicable = true;
                            break;
                        }
                    case PhaseConnectionEnumeration.OnePhaseTwoWiresPhaseNeutre:
                    case PhaseConnectionEnumeration.OnePhaseTwoWiresPhasePhase:
                    case PhaseConnectionEnumeration.OnePhaseThreeWiresTerrePhasePhaseNeutre:
                    case PhaseConnectionEnumeration.Ph1:
                    case PhaseConnectionEnumeration.Ph2:
                    case PhaseConnectionEnumeration.Ph3:
                        {
                            loadDisplayResult.Ik1Max.IsApplicable = true;
                            loadDisplayResult.Ik2Max.IsApplicable = false;
                            loadDisplayResult.Ik3Max.IsApplicable = false;
                            loadDisplayResult.Ik1Min.IsApplicable = true;
                            loadDisplayResult.Ik2Min.IsApplicable = false;
                            break;
                        }
                    default:
                        {
                            loadDisplayResult.Ik1Max.IsApplicable = false;
                            loadDisplayResult.Ik2Max.IsApplicable = false;
                            loadDisplayResult.Ik3Max.IsApplicable = false;
                            loadDisplayResult.Ik1Min.IsApplicable = false;
                            loadDisplayResult.Ik2Min.IsApplicable = false;
                            break;
                        }
                }

                // Same IT rule as for the busbar: If2Min replaces If.
                if (netLoad.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
                {
                    loadDisplayResult.If.IsApplicable = false;
                    loadDisplayResult.If2MinCurrent.IsApplicable = true;
                }
                else
                {
                    loadDisplayResult.If.IsApplicable = true;
                    loadDisplayResult.If2MinCurrent.IsApplicable = false;
                }

                loadDisplayResult.If.Value = maxShortCircuitSet.If;
                loadDisplayResult.If2MinCurrent.Value = maxShortCircuitSet.If2Min;

                #region Changes for Ku Max
                //Modification for Ku Max
                loadDisplayResult.MaxKu = 0;
                // Both values are reset before the scan so that a result from a previous
                // calculation cannot remain.
                loadDisplayResult.MaxKuExploitationModeName = "";
                                
                foreach (ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent in netLoad.ExploitationElectricalComponentDictionary.Values)
                {
                    ExploitationNetLoad exploitationNetLoad = exploitationElectricalNetworkComponent as ExploitationNetLoad;
                    // MaxKu starts at 0 and is replaced only by a strictly greater Ku. On equal
                    // values the first mode enumerated keeps the name. If no mode has a Ku above
                    // 0, MaxKu stays 0 and the mode name stays empty.
                    if (loadDisplayResult.MaxKu < exploitationNetLoad.Ku.Value)
                    {
                        loadDisplayResult.MaxKu = exploitationNetLoad.Ku.Value;
                        // The mode name comes from the network's mode dictionary, looked up by the
                        // component's ExploitationModeId.
                        loadDisplayResult.MaxKuExploitationModeName = this.electricalNetwork.ExploitationModeDictionary[exploitationElectricalNetworkComponent.ExploitationModeId].Name.DisplayedValue;
                    }
                }
                #endregion Changes for Ku Max
            }
            //------------------------------

            //lv lv transformer
            NetLVPowerTransformer transfo = myCalculationComponent.DesignElectricalNetworkComponent as NetLVPowerTransformer;
            if (transfo != null)
            {
                // Only Ik3Max and Ik1Min are copied for an LV/LV transformer.
                JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVLVTransformerDisplayResult cblvData =
                    transfo.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.LVLVTransformerDisplayResult;
                cblvData.Ik3Max.Value = maxShortCircuitSet.Ik3Max;
                cblvData.Ik1Min.Value = maxShortCircuitSet.Ik1Min;
            }

            NetCircuitBreaker netcircuitbreaker = myCalculationComponent.DesignElectricalNetworkComponent as NetCircuitBreaker;
            if (netcircuitbreaker != null) 
            {
                //distance and bts value modification
                if (netcircuitbreaker.OwnerFunctionalBlock.FirstInputTerminal != null && netcircuitbreaker.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.OutputTerminal.OwnerComponent is NetBtsDistribution)
                {
                    NetBtsDistribution myBtsDistribution = netcircuitbreaker.OwnerFunctionalBlock.FirstInputTerminal.ConnectedConnection.OutputTerminal.OwnerComponent as NetBtsDistribution;

                    // btsDistributionComponent and distancefromorigin are fields, so they carry
                    // over from one call to the next. Together they track which busbar trunking
                    // distribution was seen last and the greatest breaker distance found on it so
                    // far.
                    if (btsDistributionComponent == null)
                    {
                        btsDistributionComponent = myBtsDistribution;
                    }

                    //we change distance in 0 when btsDistributionComponent change and when distance is incremented we select
                    //new btsDistribution component
                    if (myBtsDistribution != btsDistributionComponent)
                    {
                        distancefromorigin = 0;
                        btsDistributionComponent = myBtsDistribution;
                    }

                    // Only a strictly greater distance updates the trunking display, so the
                    // farthest breaker on the distribution wins. Example: breakers at 10, 25 and
                    // 15 on one distribution leave the trunking showing the set passed with the
                    // breaker at 25. A tie with the current maximum changes nothing.
                    if (netcircuitbreaker.ElectricalComponent.DistanceFromOrigin.Value > distancefromorigin)
                    {
                        distancefromorigin = netcircuitbreaker.ElectricalComponent.DistanceFromOrigin.Value;
                        SetBtsDisplayValue(maxShortCircuitSet, myBtsDistribution);
                    }
                }
                //-------------end distance and bts value modification

                JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CircuitBreakerDisplayResult cbData = new JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CircuitBreakerDisplayResult();
                cbData = netcircuitbreaker.DisplayedResult as JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.CircuitBreakerDisplayResult;

                // Everything is marked applicable first, and the phase switch below overrides the
                // Ik flags. Ief is never touched by the switch, so it stays applicable in every
                // case. Ik2Min is not set here and takes its value from the switch alone.
                cbData.Ief.IsApplicable = cbData.Ik1Min.IsApplicable = cbData.Ik3Max.IsApplicable = cbData.Ik1Max.IsApplicable = cbData.Ik2Max.IsApplicable = true;

                // Breakers in a coupler block take their values from
                // SetCBDisplayResultForCouplerBlock instead of copying the set directly.
                if (myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock is CouplerBlock)
                {
                    SetCBDisplayResultForCouplerBlock((myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock as CouplerBlock), cbData, maxShortCircuitSet);
                }
                else
                {
                    cbData.Ief.Value = maxShortCircuitSet.If;
                    cbData.Ik1Max.Value = maxShortCircuitSet.Ik1Max;
                    cbData.Ik2Max.Value = maxShortCircuitSet.Ik2Max;
                    cbData.Ik3Max.Value = maxShortCircuitSet.Ik3Max;
                    cbData.Ik1Min.Value = maxShortCircuitSet.Ik1Min;
                    cbData.Ik2Min.Value = maxShortCircuitSet.Ik2Min;
                }

                // Same phase mapping as for loads, applied to the breaker's own phase connection.
                switch (netcircuitbreaker.PhaseConnection)
                {
                    case PhaseConnectionEnumeration.ThreePhasesThreeWiresTerre:
                    case PhaseConnectionEnumeration.All:
                        {

                            cbData.Ik1Max.IsApplicable = false;
                            cbData.Ik2Max.IsApplicable = false;
                            cbData.Ik3Max.IsApplicable = true;
                            cbData.Ik1Min.IsApplicable = true;
                            cbData.Ik2Min.IsApplicable = false;
                            break;
                        }
                    case PhaseConnectionEnumeration.TwoPhasesTwoWiresTerre:
                    case PhaseConnectionEnumeration.TwoPhasesPhasePhaseNoNeutralVoltage230:
                    case PhaseConnectionEnumeration.TwoPhasesThreeWiresTerre:
                    case PhaseConnectionEnumeration.Ph12:
                    case PhaseConnectionEnumeration.Ph23:
                    case PhaseConnectionEnumeration.Ph31:
                        {
                            cbData.Ik1Max.IsApplicable = false;
                            cbData.Ik2Max.IsApplicable = true;
                            cbData.Ik3Max.IsApplicable = false;
                            cbData.Ik1Min.IsApplicable = false;
                            cbData.Ik2Min.IsApplicable = true;
                            break;
                        }
                    case PhaseConnectionEnumeration.OnePhaseTwoWiresPhaseNeutre:
                    case PhaseConnectionEnumeration.OnePhaseTwoWiresPhasePhase:
                    case PhaseConnectionEnumeration.OnePhaseThreeWiresTerrePhasePhaseNeutre:
                    case PhaseConnectionEnumeration.Ph1:
                    case PhaseConnectionEnumeration.Ph2:
                    case PhaseConnectionEnumeration.Ph3:
                        {

                            cbData.Ik1Max.IsApplicable = true;
                            cbData.Ik2Max.IsApplicable = false;
                            cbData.Ik3Max.IsApplicable = false;
                            cbData.Ik1Min.IsApplicable = true;
                            cbData.Ik2Min.IsApplicable = false;
                            break;
                        }
                    // A coupler-block breaker without a listed phase connection is shown like a
                    // three-phase one, with Ik3Max and Ik1Min. Any other breaker hides all Ik
                    // values.
                    default:
                        {
                            //above conditions are based on PhaseConnectionEnumeration but in some cases PhaseConnectionEnumeration may not be connected to particular components in that case we need below conditions to set value based on conditions
                            if (netcircuitbreaker.OwnerFunctionalBlock is CouplerBlock) //for coupler block
                            {

                                cbData.Ik1Max.IsApplicable = false;
                                cbData.Ik2Max.IsApplicable = false;
                                cbData.Ik3Max.IsApplicable = true;
                                cbData.Ik1Min.IsApplicable = true;
                                cbData.Ik2Min.IsApplicable = false;
                            }
                            else //in normal case cb
                            {
                                cbData.Ik1Max.IsApplicable = false;
                                cbData.Ik2Max.IsApplicable = false;
                                cbData.Ik3Max.IsApplicable = false;
                                cbData.Ik1Min.IsApplicable = false;
                                cbData.Ik2Min.IsApplicable = false;
                            }
                            break;
                        }
                }
            }
        }
    }
}
