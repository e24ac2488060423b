using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.VoltageDrop;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    public partial class NetworkCalculationController : INotifyPropertyChanged
    {
        #region propagate upstream
           
        private void PropagateUpstreamCalculationPropertiesToComponent(CalculationComponent myCalculationComponent)
        {
            bool hasLE = (myCalculationComponent as IEquipotentialBounding) != null ? (myCalculationComponent as IEquipotentialBounding).HasLE() : false;
            ShortCircuitSet maxShortCircuitSet = new ShortCircuitSet();
            bool shortCircuitSetUpdated = false;
            // ToList takes a copy because connections can be removed from
            // UpstreamConnectionDictionary inside this loop.
            foreach (CalculationConnexion theUpstreamConnection in myCalculationComponent.UpstreamConnectionDictionary.Values.ToList())
            {
                CalculationComponent upstreamComponent = theUpstreamConnection.UpstreamConnectedComponent;
                var myDesignExploitableSwitch = myCalculationComponent.DesignElectricalNetworkComponent as IExploitationModeSwitchComponent;

                foreach (ExploitationComponentCalculation theExploitationComponent in myCalculationComponent.ExploitationComponentCalculationDictionary.Values)
                {
                    // Starts from the upstream component's feeder state in the same mode. The
                    // checks below can only turn it to false, never to true.
                    bool isDownstreamFeeder = upstreamComponent.ExploitationComponentCalculationDictionary[theExploitationComponent.ExploitationModeId].IsDownstreamFeeder;
                    if (myDesignExploitableSwitch != null)
                    {
                        // When the owner block feeds a UPS, the UPS relay state decides feeding
                        // and the switch's own open or closed state is not checked. A UPS that is
                        // not separated leaves the upstream state unchanged.
                        if (myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsConnectedUpstreamOfAnUps())
                        {
                            NetUps designNetUps = myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.DownStreamConnectedUps();
                            if (designNetUps.ElectricalComponent.IsSeparated)
                            {
                                IExploitationNetUps myDesignExNetUps = designNetUps.ExploitationElectricalComponentDictionary[theExploitationComponent.ExploitationModeId] as IExploitationNetUps;
                                // This is the UPS's direct (R2) input, which 074 feeds from only
                                // while R1 is open: with R1 closed, this path is not taken as feeding.
                                if (designNetUps.AllTerminals.GetFirstTerminal(TerminalType.DirectUpsInput).ConnectedConnection != null &&
                                    designNetUps.AllTerminals.GetFirstTerminal(TerminalType.DirectUpsInput).ConnectedConnection.NetworkComponentOutput == myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.LastOutputTerminal.ConnectedConnection.NetworkComponentOutput)
                                {
                                    if (myDesignExNetUps.IsR1Closed.Value)
                                    {
                                        isDownstreamFeeder = false;

                                    }
                                }
                                else if (designNetUps.AllTerminals.GetFirstTerminal(TerminalType.Input).ConnectedConnection != null &&
                                         designNetUps.AllTerminals.GetFirstTerminal(TerminalType.Input).ConnectedConnection.NetworkComponentOutput == myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.LastOutputTerminal.ConnectedConnection.NetworkComponentOutput && myDesignExNetUps.IsR1Closed.Value == false)
                                         {
                                            isDownstreamFeeder = false;
                                         }
                            } 
                        }
                        else
                        {
                            IExploitationModeSwitch myDesignExploCircuitBreaker = myDesignExploitableSwitch.ExploitationElectricalComponentDictionary[theExploitationComponent.ExploitationModeId] as IExploitationModeSwitch;
                            // A switch that has no mode switch in this mode counts as closed.
                            if (myDesignExploCircuitBreaker != null && myDesignExploCircuitBreaker.IsClosed.Value == false)
                            {
                                isDownstreamFeeder = false;
                            }
                        }
                    }

                    var theUpstreamExploitationModeConnexion = theUpstreamConnection.ExploitationCalculationConnexionDictionary[theExploitationComponent.ExploitationModeId];

                    // The value is written in every mode, including false, so a true left from an
                    // earlier pass is overwritten.
                    theUpstreamExploitationModeConnexion.IsDownstreamFeeder = isDownstreamFeeder;
                    if (theUpstreamExploitationModeConnexion.IsDownstreamFeeder)
                    {
                        // The component is fed in a mode as soon as any one upstream connection
                        // feeds it. It is never set back to false here.
                        theExploitationComponent.IsDownstreamFeeder = true;

                        ExploitationComponentCalculation myExploitationComponentCalculation = myCalculationComponent.ExploitationComponentCalculationDictionary[theExploitationComponent.ExploitationModeId];
                        ExploitationComponentCalculation upstreamExploitationComponentCalculation = upstreamComponent.ExploitationComponentCalculationDictionary[theExploitationComponent.ExploitationModeId];
                        PropagateUpstreamProtectionToComponent(theUpstreamConnection, upstreamComponent, theExploitationComponent, theUpstreamExploitationModeConnexion, upstreamExploitationComponentCalculation, false);

                        // Looks one level further up, through the upstream component's own
                        // upstream connections. It passes true for thirdLevelFiliation, so only
                        // the filiation protection list grows from that level. Selectivity, RCD
                        // and transformer data are left as they are.
                        foreach (CalculationConnexion theUpstreamConnection1 in upstreamComponent.UpstreamConnectionDictionary.Values.ToList())
                        {
                            CalculationComponent upstreamComponent1 = theUpstreamConnection1.UpstreamConnectedComponent;
                            var myDesignExploitableSwitch1 = upstreamComponent.DesignElectricalNetworkComponent as IExploitationModeSwitchComponent;

                            foreach (ExploitationComponentCalculation theExploitationComponent1 in upstreamComponent.ExploitationComponentCalculationDictionary.Values)
                            {
                                if (theExploitationComponent1.ExploitationModeId != theExploitationComponent.ExploitationModeId)
                                {
                                    continue;
                                }
                                bool isDownstreamFeeder1 = upstreamComponent1.ExploitationComponentCalculationDictionary[theExploitationComponent1.ExploitationModeId].IsDownstreamFeeder;
                                if (myDesignExploitableSwitch1 != null)
                                {
                                    IExploitationModeSwitch myDesignExploCircuitBreaker1 = myDesignExploitableSwitch1.ExploitationElectricalComponentDictionary[theExploitationComponent1.ExploitationModeId] as IExploitationModeSwitch;
                                    if (myDesignExploCircuitBreaker1 != null && myDesignExploCircuitBreaker1.IsClosed.Value == false)
                                    {
                                        isDownstreamFeeder1 = false;
                                    }
                                }

                                var theUpstreamExploitationModeConnexion1 = theUpstreamConnection1.ExploitationCalculationConnexionDictionary[theExploitationComponent1.ExploitationModeId];

                                if (isDownstreamFeeder1)
                                {
                                    theExploitationComponent1.IsDownstreamFeeder = true;

                                    ExploitationComponentCalculation upstreamExploitationComponentCalculation1 = upstreamComponent1.ExploitationComponentCalculationDictionary[theExploitationComponent1.ExploitationModeId];
                                    PropagateUpstreamProtectionToComponent(theUpstreamConnection1, upstreamComponent1, theExploitationComponent, theUpstreamExploitationModeConnexion1, upstreamExploitationComponentCalculation1, true);
                                }
                            }
                        }

                        var upstreamImpedance = upstreamComponent.ReadVoltageDropValues();
                        // Only the drop of the mode in which this connection feeds the component is taken.
                        myExploitationComponentCalculation.UpstreamVoltageDrop.TakeMax(upstreamExploitationComponentCalculation.TotalVoltageDrop);
                        // The flag is passed in and returned so it stays true once any connection
                        // in any mode has calculated a short circuit.
                        shortCircuitSetUpdated = PropagateUpstreamImpedanceToComponent(myCalculationComponent, hasLE, maxShortCircuitSet, shortCircuitSetUpdated, theUpstreamConnection, theExploitationComponent, theUpstreamExploitationModeConnexion, myExploitationComponentCalculation, upstreamExploitationComponentCalculation, upstreamImpedance);
                    }
                }

                if (myCalculationComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsCouplerBlock() && !upstreamComponent.DesignElectricalNetworkComponent.OwnerFunctionalBlock.IsCouplerBlock() && !theUpstreamConnection.IsDownstreamFeeder)
                {
                    // The connection is removed only when a coupler block is fed from a
                    // non-coupler block and the link does not feed it, so later steps never see
                    // that dead path. This removal is allowed because the loop walks a ToList
                    // copy.
                    myCalculationComponent.UpstreamConnectionDictionary.Remove(theUpstreamConnection.Id);
                }
            }
            //In order to allow display for sazer, update ShortCircuitSetValue in each Flag in Calculation component
            UpdateDisplayResultAfterCalculationPropagation(myCalculationComponent, maxShortCircuitSet, shortCircuitSetUpdated);
        }

        /// <summary>
        /// Builds the upstream selectivity, filiation and RCD protection lists for one mode of a
        /// component from one upstream connection. With thirdLevelFiliation set, only the filiation
        /// list is updated.
        /// </summary>
        private static void PropagateUpstreamProtectionToComponent(CalculationConnexion theUpstreamConnection, CalculationComponent myUpstreamComponent, ExploitationComponentCalculation theExploitationComponent, ExploitationCalculationConnexion theUpstreamExploitationModeConnexion, ExploitationComponentCalculation upstreamExploitationComponentCalculation, bool thirdLevelFiliation)
        {
            if (!thirdLevelFiliation)
            {
                // This is computed only for the direct upstream connection, not for the second
                // level.
                theExploitationComponent.HasAnLvTransformerBetweenUpstreamProtectionAndMe = HasLvTransformerBeforeUpstreamProtection(theExploitationComponent.ExploitationModeId, theUpstreamConnection);
            }
            
            CalculationProtection upstreamCalculationProtection = null;          
            // Only connections flagged for short-circuit propagation pass protections down. Any
            // other connection leaves all lists untouched.
            if (theUpstreamConnection.UsedForShortCircuitPropagation)
            {
                if (!myUpstreamComponent.IsGhost)
                {
                    upstreamCalculationProtection = myUpstreamComponent as CalculationProtection;
                }
                else
                {
                    // A ghost component stands in for the component it ghosts only if upstream
                    // selectivity protections already exist in this mode.
                    if (upstreamExploitationComponentCalculation.SelectivityUpstreamProtectionList.Count > 0)
                    {
                        upstreamCalculationProtection = (myUpstreamComponent.GhostOfComponent as CalculationProtection);
                    }
                }
                // A plain switch is not a protection, so the component inherits the lists from its
                // upstream instead.
                if (upstreamCalculationProtection is CalculationSwitch)
                {
                    upstreamCalculationProtection = null;
                }
                if (upstreamCalculationProtection == null)
                {
                    if (!thirdLevelFiliation)
                    {
                        // AddRangeIfnotExist keeps each protection once, even when several paths
                        // bring the same protection down.
                        theExploitationComponent.SelectivityUpstreamProtectionList.AddRangeIfnotExist(upstreamExploitationComponentCalculation.SelectivityUpstreamProtectionList);
                    }
                    theExploitationComponent.UpstreamCalculationProtectionListForFiliation.AddRangeIfnotExist(upstreamExploitationComponentCalculation.UpstreamCalculationProtectionListForFiliation);
                }
                else
                {
                    if (!thirdLevelFiliation)
                    {
                        // A protection whose change choice is set to Switch behaves like a switch
                        // here: the upstream lists pass through and the device itself is not
                        // added.
                        if (upstreamCalculationProtection.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice != null && 
                            upstreamCalculationProtection.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.Switch.ToString())
                        {
                            theExploitationComponent.SelectivityUpstreamProtectionList.AddRangeIfnotExist(upstreamExploitationComponentCalculation.SelectivityUpstreamProtectionList);
                        }
                        else
                        {
                            theExploitationComponent.SelectivityUpstreamProtectionList.AddIfnotExist(upstreamCalculationProtection);
                        }
                    }
                    if (upstreamCalculationProtection.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice != null &&
                       upstreamCalculationProtection.DesignElectricalNetworkComponent.ElectricalComponent.ComponentChangeChoice.Value == SwitchgearChoice.Switch.ToString())
                    {
                        theExploitationComponent.UpstreamCalculationProtectionListForFiliation.AddRangeIfnotExist(upstreamExploitationComponentCalculation.UpstreamCalculationProtectionListForFiliation);
                    }
                    else
                    {
                        theExploitationComponent.UpstreamCalculationProtectionListForFiliation.AddIfnotExist(upstreamCalculationProtection);
                    }
                }
            }
            if (!thirdLevelFiliation)
            {
                CalculationProtection upstreamCalculationRcd = null;
                if (theUpstreamConnection.UsedForShortCircuitPropagation)
                {
                    if (!myUpstreamComponent.IsGhost)
                    {
                        upstreamCalculationRcd = myUpstreamComponent as CalculationProtection;
                    }
                    else
                    {
                        if (upstreamExploitationComponentCalculation.SelectivityRcdUpstreamProtectionList.Count > 0)
                        {
                            upstreamCalculationRcd = (myUpstreamComponent.GhostOfComponent as CalculationProtection);
                        }
                    }
                    // A protection counts as an RCD only if its design component owns an RCD and
                    // requests one.
                    if (upstreamCalculationRcd!= null )
                    {
                        IRcdOwner designIRcdOwner = upstreamCalculationRcd.DesignElectricalNetworkComponent.ElectricalComponent as IRcdOwner;
                        if (designIRcdOwner == null || designIRcdOwner.RcdRequested == false)
                        {
                            upstreamCalculationRcd = null;
                        }
                    }
                    // A non-auto LV transformer upstream creates a new neutral. The RCD chain
                    // stops there, so nothing is inherited and no protecting RCD is set.
                    bool myUpStreamElectricalNeutralCreatedFromTransformerWithDeltaWinding = false;
                    CalculationLVPowerTransformer myUpStreamCalculationTransformer = myUpstreamComponent as CalculationLVPowerTransformer;
                    if (myUpStreamCalculationTransformer != null)
                    {
                        NetLVPowerTransformer myUpStreamDesignTransformer = myUpStreamCalculationTransformer.DesignElectricalNetworkComponent as NetLVPowerTransformer;
                        if (myUpStreamDesignTransformer != null && myUpStreamDesignTransformer.ElectricalComponent.IsAutoTransformer == false)
                        {
                            myUpStreamElectricalNeutralCreatedFromTransformerWithDeltaWinding = true;
                        }
                    }

                    if (myUpStreamElectricalNeutralCreatedFromTransformerWithDeltaWinding == false)
                    {
                        if (upstreamCalculationRcd == null)
                        {
                            theExploitationComponent.SelectivityRcdUpstreamProtectionList.AddRangeIfnotExist(upstreamExploitationComponentCalculation.SelectivityRcdUpstreamProtectionList);
                        }
                        else
                        {
                            theExploitationComponent.SelectivityRcdUpstreamProtectionList.AddIfnotExist(upstreamCalculationRcd);
                        }
                        // The first entry in the list is taken as the protecting RCD. The
                        // connection is also registered on that RCD's ProtectedConnections.
                        if (theExploitationComponent.SelectivityRcdUpstreamProtectionList.Any())
                        {
                            theUpstreamExploitationModeConnexion.ProtectingRcd = theExploitationComponent.SelectivityRcdUpstreamProtectionList[0].OwnedCalculationRcd;
                            theUpstreamExploitationModeConnexion.ProtectingRcd.ProtectedConnections.Add(theUpstreamExploitationModeConnexion);
                            theExploitationComponent.ProtectingRcd = theUpstreamExploitationModeConnexion.ProtectingRcd;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates an RCD only for non-ghost components whose design requests one, and registers it
        /// in rcdCalculations. In every mode the new RCD protects the component itself, and the
        /// first upstream RCD selectivity entry becomes its upstream RCD. Without a request,
        /// earlier RCD display results are cleared.
        /// </summary>
        private void CreateComponentRcd(CalculationComponent myCalculationComponent)
        {
            if (!myCalculationComponent.IsGhost)
            {
                IRcdOwner designIRcdOwner = myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent as IRcdOwner;
                if (designIRcdOwner != null)
                {
                    if (designIRcdOwner.RcdRequested)
                    {
                        CalculationRcd calculationRcd = new CalculationRcd(myCalculationComponent.DesignElectricalNetworkComponent, new Collection<Guid>(myCalculationComponent.ExploitationComponentCalculationDictionary.Keys.ToList()), myCalculationComponent.ExploitationModeNames);
                        calculationRcd.SolutionRequired = true;
                        calculationRcd.OwnerCalculationComponent = myCalculationComponent;
                        myCalculationComponent.OwnedCalculationRcd = calculationRcd;
                        rcdCalculations.Add(calculationRcd);
                        calculationRcd.PowerComboSizingController = PowerComboSizingController;
                        foreach (ExploitationComponentCalculation theExploitationComponentCalculation in myCalculationComponent.ExploitationComponentCalculationDictionary.Values)
                        {
                            theExploitationComponentCalculation.ProtectingRcd = calculationRcd;
                            CalculationRcd theRcd = null;
                            // With no upstream RCD, UpstreamCalculationRcd ends up null.
                            if (theExploitationComponentCalculation.SelectivityRcdUpstreamProtectionList.Count() >= 1)
                            {
                                theRcd = theExploitationComponentCalculation.SelectivityRcdUpstreamProtectionList[0].OwnedCalculationRcd;
                            }
                            if (theRcd != null)
                            {
                                calculationRcd.UpstreamCalculationRcd = theRcd;
                            }
                            calculationRcd.ExploitationComponentCalculationDictionary[theExploitationComponentCalculation.ExploitationModeId].SelectivityUpstreamProtectionList.AddRange(theExploitationComponentCalculation.SelectivityRcdUpstreamProtectionList);
                        }
                    }
                    else
                    {
                        ClearRcdDisplayResult(myCalculationComponent);
                        // Motor starter components keep their contactor results, because those
                        // come from their own sizing result group.
                        if (!(myCalculationComponent is IHasMotorStarterSizingResultGroup))
                        {
                            //In case of no rcd, need to clear component displayresults
                            ClearContactorDisplayResult(myCalculationComponent);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the impedance on the upstream connection for one mode, calculates the short circuit
        /// where the connection is a short-circuit node, applies UPS effects, and copies the result
        /// down into the component. Returns the updated flag.
        /// </summary>
        private bool PropagateUpstreamImpedanceToComponent(CalculationComponent myCalculationComponent, bool hasLE, ShortCircuitSet maxShortCircuitSet, bool shortCircuitSetUpdated, CalculationConnexion theUpstreamConnection, ExploitationComponentCalculation theExploitationComponent, ExploitationCalculationConnexion theUpstreamExploitationModeConnexion, ExploitationComponentCalculation myExploitationComponentCalculation,  ExploitationComponentCalculation upstreamExploitationComponentCalculation, Dictionary<Guid, VoltageDropValues> upstreamImpedance)
        {
            IContainsMotor containsMotor = myCalculationComponent.DesignElectricalNetworkComponent.ElectricalComponent as IContainsMotor;
            if (containsMotor != null && containsMotor.ContainsMotor.Value)
            {
                Log4NetLogger.Info(this.GetType(), "propagate upstream motor impedance to --> [" + myCalculationComponent.DesignElectricalNetworkComponent.Name + "] in mode [" + this.electricalNetwork.ExploitationModeDictionary[theExploitationComponent.ExploitationModeId].Name + " upstream phase impedance[" + upstreamImpedance[theExploitationComponent.ExploitationModeId].PhaseImpedance.ToString() + "], neutral impedance[" + upstreamImpedance[theExploitationComponent.ExploitationModeId].NeutralImpedance.ToString() + "]");
            }
            // Km reduces the impedance when motors supply current to the fault. 1 means no
            // correction.
            double Km = ComputeKm(myCalculationComponent, theExploitationComponent.ExploitationModeId);
           
            // Only a real protection (not a switch) under a single-feeder busbar trunking adds its
            // own tap impedance to the upstream set. Every other case takes the upstream
            // downstream set unchanged.
            if (myCalculationComponent is CalculationProtection && !(myCalculationComponent is CalculationSwitch))
            {
                if (theUpstreamExploitationModeConnexion.ParentCalculationConnexion.UpstreamConnectedComponent is CalculationBts)
                {
                    Bts myUpstreamElectricalComponent = (Bts)theUpstreamExploitationModeConnexion.ParentCalculationConnexion.UpstreamConnectedComponent.DesignElectricalNetworkComponent.ElectricalComponent;
                    CalculationBts bts = theUpstreamExploitationModeConnexion.ParentCalculationConnexion.UpstreamConnectedComponent as CalculationBts;
                    if (myUpstreamElectricalComponent.FeedersDistribution.Value == FeedersDistributionType.Single.ToString())
                    {
                        PropagatedImpedanceSet theResult = bts.CalculateShortCircuitImpedance(myCalculationComponent);
                        theResult.Add(upstreamExploitationComponentCalculation.UpstreamPropagatedImpedanceSet);
                        theResult.CopyTo(theUpstreamExploitationModeConnexion.PropagatedImpedanceSetValue);
                    }
                    else
                    {
                        upstreamExploitationComponentCalculation.DownstreamPropagatedImpedanceSet.CopyTo(theUpstreamExploitationModeConnexion.PropagatedImpedanceSetValue);
                    }
                }
                else
                {
                    upstreamExploitationComponentCalculation.DownstreamPropagatedImpedanceSet.CopyTo(theUpstreamExploitationModeConnexion.PropagatedImpedanceSetValue);
                }              
            }
            else
            {
                upstreamExploitationComponentCalculation.DownstreamPropagatedImpedanceSet.CopyTo(theUpstreamExploitationModeConnexion.PropagatedImpedanceSetValue);
            }

            if (theUpstreamExploitationModeConnexion.ParentCalculationConnexion.ElectricalNetworkConnexion != null)
            {
                JaldeMex.CustomerSoftware.Kernel.Logging.Log4NetLogger.Info(this.GetType(), "calculate CC of --> [" + theUpstreamExploitationModeConnexion.ParentCalculationConnexion.ElectricalNetworkConnexion.ConnectedComponent.ToString() + "] in mode [" + this.electricalNetwork.ExploitationModeDictionary[theUpstreamExploitationModeConnexion.ExploitationModeId].Name);
            }
            // Only short-circuit nodes calculate equivalent impedance and short-circuit currents.
            // Other connections just pass the impedance on.
            if (theUpstreamExploitationModeConnexion.IsShortCircuitNodeProperty)
            {
                theUpstreamExploitationModeConnexion.CalculateEquivalentImpedance(theUpstreamConnection.SystemEarthingArrangement, Km, hasLE);
                UpsImpedanceAndShortCircuitObject myUpsDownstreamImpedanceSet = theUpstreamExploitationModeConnexion.PropagatedImpedanceSetValue.UpsImpedanceSet;

                // This must run after CalculateEquivalentImpedance, because it reads the
                // equivalent impedance set just calculated.
                bool isUpsImpedanceGreaterThanImpedanceEq = IsUpsImpedanceGreaterThanImpedanceEq(theUpstreamConnection.Polarity, myUpsDownstreamImpedanceSet, theUpstreamExploitationModeConnexion.EquivalentImpedanceSetValue);
                theUpstreamExploitationModeConnexion.CalculateShortCircuit(theUpstreamConnection.SystemEarthingArrangement, theUpstreamConnection.Polarity, theUpstreamConnection.PhasePhaseVoltage, theUpstreamConnection.IfShortCircuitCurrentMustBeCalculated);
                // A UPS impedance greater than or equal to the network impedance limits the
                // current, so the UPS values replace the result. A mutualized UPS always uses the
                // mutualized update.
                if (isUpsImpedanceGreaterThanImpedanceEq && myUpsDownstreamImpedanceSet != null && myUpsDownstreamImpedanceSet.IsMutalized == false)
                {
                    theUpstreamExploitationModeConnexion.UpdateShortCircuitFromUps(myUpsDownstreamImpedanceSet);
                }
                else if (myUpsDownstreamImpedanceSet != null && myUpsDownstreamImpedanceSet.IsMutalized == true)
                {
                    theUpstreamExploitationModeConnexion.MutualizedShortCircuitFromUps(myUpsDownstreamImpedanceSet);
                }
                else if (myUpsDownstreamImpedanceSet != null && myUpsDownstreamImpedanceSet.IsMutalized == false)
                {
                    // Otherwise the UPS does not limit the current. The network result is copied
                    // onto the first upstream connection of the upstream component in the same
                    // mode.
                    theUpstreamConnection.UpstreamConnectedComponent.UpstreamConnectionDictionary.FirstValue.ExploitationCalculationConnexionDictionary[theUpstreamExploitationModeConnexion.ExploitationModeId].ShortCircuitSetValue = theUpstreamExploitationModeConnexion.ShortCircuitSetValue;
                }

                // Keeps the largest currents over all connections and modes for display.
                maxShortCircuitSet.UpdateWithMaxValue(theUpstreamExploitationModeConnexion.ShortCircuitSetValue);
                shortCircuitSetUpdated = true;
            }
            // This must come last, because the component's upstream set has to hold the final
            // value after the BTS and UPS handling.
            theUpstreamExploitationModeConnexion.PropagatedImpedanceSetValue.CopyTo(myExploitationComponentCalculation.UpstreamPropagatedImpedanceSet);
            return shortCircuitSetUpdated;
        }

        /// <summary>
        /// Compute Km using Sn/Pn
        /// where Sn: sr of transformer MV/LV or generator unit external inputs
        ///  pn: total active power of concurrently running motors
        /// </summary>
        /// <param name="myCalculationComponent"></param>
        /// <param name="theExploitationComponentID"></param>
        /// <returns></returns>
        private double ComputeKm(CalculationComponent myCalculationComponent, Guid theExploitationComponentID)
        {    
            CumulativeSrMotorDemand cumulativeSrTMotorDemand = ReadSrt(theExploitationComponentID, myCalculationComponent);
            // ReadSrG also sets generatorXsubdPercent, which the generator case below uses, so it
            // must run before that case.
            CumulativeSrMotorDemand cumulativeSrMotorDemand = ReadSrG(theExploitationComponentID, myCalculationComponent);
            double Km = 1;           
           
            //1st case 1/4St terminal
            if (cumulativeSrTMotorDemand.Sr > 0 && (cumulativeSrTMotorDemand.MotorDemand > 0.25 * cumulativeSrTMotorDemand.Sr))
            {
                Km = 5 * cumulativeSrTMotorDemand.Sr / (5 * cumulativeSrTMotorDemand.Sr + 1.1 * cumulativeSrTMotorDemand.MotorDemand);
            }
            //2nd case at the transformer: 1/Ukrt
            if (cumulativeSrTMotorDemand.Sr > 0 && cumulativeSrTMotorDemand.MotorDemand > 1 / transformerUkrt * cumulativeSrTMotorDemand.Sr)
            {
                Km = 5 * cumulativeSrTMotorDemand.Sr / (5 * cumulativeSrTMotorDemand.Sr + 1.1 * cumulativeSrTMotorDemand.MotorDemand);
            }
            //3rd case at the generator: 1/Xd''
            if (cumulativeSrMotorDemand.Sr > 0 && cumulativeSrMotorDemand.MotorDemand > 1 / generatorXsubdPercent * cumulativeSrMotorDemand.Sr)
            {
                Km = 5 * cumulativeSrMotorDemand.Sr / (5 * cumulativeSrMotorDemand.Sr + 1.1 * cumulativeSrMotorDemand.MotorDemand);
            }
            
            return Km;
        }

        /// <summary>
        /// Read Sr for generator
        /// </summary>
        /// <param name="exploitationModeId"></param>
        /// <param name="myCalculationComponent"></param>
        /// <returns>a CumulativeSrMotorDemand Sr= 0 for cumulated Sr of generator and NaN for first encountered constant X</returns>
        private CumulativeSrMotorDemand ReadSrG(Guid exploitationModeId, CalculationComponent myCalculationComponent)
        {
            double cumulativeSr = 0.0;
            double encounteredFirstConstantX = Double.NaN;
            List<NetSynchronousGenerator> theNetMvLvPowerTransformerList = null;
            GetMvLvTransformersFromCalculationComponent(myCalculationComponent, out theNetMvLvPowerTransformerList);
            foreach (NetSynchronousGenerator designComponent in theNetMvLvPowerTransformerList)
            {
                if (designComponent != null && designComponent.ExploitationElectricalComponentDictionary[exploitationModeId].IsPowerDemand.Value)
                {
                    cumulativeSr += designComponent.ElectricalComponent.Sr.Value;
                    // When several generators demand power, the last one's Xd'' is kept.
                    generatorXsubdPercent = designComponent.ElectricalComponent.XsubdPercent.Value;
                    if (Double.IsNaN(encounteredFirstConstantX))
                    {
                        encounteredFirstConstantX = designComponent.ExploitationElectricalComponentDictionary[exploitationModeId].ApparenteMotorPowerDemand.Value;
                    }
                }
            }
            return new CumulativeSrMotorDemand(cumulativeSr, encounteredFirstConstantX);
        }

        /// <summary>
        /// Returns true when the UPS impedance is at least the network equivalent impedance,
        /// meaning the UPS limits the short circuit. With no UPS set, and for two-phase and earth
        /// polarity, it returns false.
        /// </summary>
        private static bool IsUpsImpedanceGreaterThanImpedanceEq(PolarityEnumeration polarityEnumeration, UpsImpedanceAndShortCircuitObject upsImpedanceSet, EquivalentImpedanceSet equivalentImpedanceSet)
        {
            if (upsImpedanceSet == null)
            {
                return false;
            }

            switch (polarityEnumeration)
            {
                case PolarityEnumeration.ThreePhase:
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.Single:
                    // Three-phase and single polarity compare the Ik3 equivalent impedance with
                    // the UPS phase impedance for Ik2/Ik3.
                    if (equivalentImpedanceSet.ZEquivalentIk3Max.Impedance <= upsImpedanceSet.ZPhaseIk23Max.Impedance)
                    {
                        return true;
                    }
                    break;
                case PolarityEnumeration.TwoPhase:
                     return false;
                case PolarityEnumeration.PhaseNeutral:
                case PolarityEnumeration.OnePhaseNeutral:
                    // For a phase-neutral loop, the UPS impedance is phase plus neutral. For
                    // example, 0.02 + 0.03 = 0.05 is compared with ZEquivalentIk1Max.
                    if(equivalentImpedanceSet.ZEquivalentIk1Max.Impedance <= (upsImpedanceSet.ZPhaseIk1Max.Impedance + upsImpedanceSet.ZNeutralIk1Max.Impedance))
                    {
                        return true;
                    }
                    break;
                case PolarityEnumeration.Earth:
                    return false;
            }
            return false;
        }       
    }
    #endregion
}
