using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalCalculation;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipmentSizing;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolutionRuntimeData;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Calculation side of a busbar: passes fault-loop impedances downstream by earthing system,
    /// checks the switchboard offer rating and checks surge protection needs.
    /// </summary>
    public class CalculationBusbar : CalculationComponent, IEquipotentialBounding
    {
        public bool TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError { get; set; }

        public CalculationBusbar(NetBusbar myElectricalComponent, Collection<Guid> exploitationModeCollection, Dictionary<Guid, String> exploitationModeNames)
            : base(myElectricalComponent, exploitationModeCollection, exploitationModeNames)
        {
        }

        protected override void FindSolutionList()
        {
            // A solution is only built when one is required and sizing is not fixed.
            if (SolutionRequired && !IsFixedSizing)
            {                
                var currentSolution = BusbarSolutionFactory.Instance.CreateSolution();
                BusbarSizingResult csr = new BusbarSizingResult();
                csr.SolutionList.Add(currentSolution);
                csr.CurrentSolution = currentSolution;
            }
        }

        /// <summary>
        /// Left empty: the busbar adds no short-circuit impedance of its own.
        /// </summary>
        protected override void CalculateShortCircuitImpedance()
        {
        }

        protected override void CalculateDownstreamPropagatedImpedance(Guid exploitationModeId)
        {
            ExploitationComponentCalculation emc = ExploitationComponentCalculationDictionary[exploitationModeId];
            NetBusbar busbar = DesignElectricalNetworkComponent as NetBusbar;
            PropagatedImpedanceSet upstreamPropagatedImpedanceSet = emc.UpstreamPropagatedImpedanceSet;
            PropagatedImpedanceSet downstreamPropagatedImpedanceSet = emc.DownstreamPropagatedImpedanceSet;
            var lvNFeeder = false;
            
            // The downstream set starts as a copy of the upstream one; the steps below overwrite
            // single members, so this copy must come first or unchanged members would be stale.
            upstreamPropagatedImpedanceSet.CopyTo(downstreamPropagatedImpedanceSet);
            // The "on conductor" impedances are reset to the busbar's own phase, neutral and earth
            // values because the busbar adds no conductor of its own.
            downstreamPropagatedImpedanceSet.ZOnConductorPhaseIk2Min = downstreamPropagatedImpedanceSet.ZPhaseIk2Min;
            downstreamPropagatedImpedanceSet.ZOnConductorPhaseIk1Min = downstreamPropagatedImpedanceSet.ZPhaseIk1Min;
            downstreamPropagatedImpedanceSet.ZOnConductorNeutralIk1Min = downstreamPropagatedImpedanceSet.ZNeutralIk1Min;
            downstreamPropagatedImpedanceSet.ZOnConductorPhaseIf = downstreamPropagatedImpedanceSet.ZPhaseIf;
            downstreamPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf = downstreamPropagatedImpedanceSet.ZProtectiveEarthIf;

            // An LV network feeder on any one upstream connection is enough; connections without
            // an electrical network connexion are skipped.
            foreach (KeyValuePair<Guid, CalculationConnexion> connexion in UpstreamConnectionDictionary)
            {
                if (connexion.Value.ElectricalNetworkConnexion != null && connexion.Value.ElectricalNetworkConnexion.NetworkComponentOutput.OwnerFunctionalBlock.IsLVNetworkFeederSourceBlock())
                {
                    lvNFeeder = true;
                }
            }

            // Impedances are only altered when the busbar is earthed; otherwise the copied
            // upstream values pass through unchanged.
            if (busbar.ElectricalComponent.EquipotentialBoundingTypeOf.Value == EarthConnectionTypeOfEnumeration.EquipotentialBounding.ToString())
            {
                // && binds tighter than ||, so TN-C always zeroes the protective-earth fault
                // impedance, while TN-S does so only when no upstream connection comes from an LV
                // network feeder block. Any other earthing arrangement other than IT keeps the
                // copied upstream values.
                if (busbar.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNC.ToString()
                    || busbar.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.TNS.ToString() && !lvNFeeder)
                {
                    downstreamPropagatedImpedanceSet.ZProtectiveEarthIf = ComplexImpedance.Zero;
                    downstreamPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf = ComplexImpedance.Zero;
                }
                else if (busbar.ElectricalComponent.SystemEarthingArrangement.Value == SystemEarthingArrangementEnumeration.IT.ToString())
                {
                    // In IT the fault loop closes through earth, so the protective-earth impedance
                    // becomes the sum of the upstream ZRa and ZRb rather than the copied upstream
                    // value.
                    downstreamPropagatedImpedanceSet.ZProtectiveEarthIf = upstreamPropagatedImpedanceSet.ZRa + upstreamPropagatedImpedanceSet.ZRb;
                    downstreamPropagatedImpedanceSet.ZOnConductorProtectiveEarthIf = upstreamPropagatedImpedanceSet.ZRa + upstreamPropagatedImpedanceSet.ZRb;
                }
            }
        }

        /// <summary>
        /// method "HasLE" returns the indication if the busbar has Local Equipotential grounding.
        /// </summary>
        public bool HasLE()
        {
            var value = false;            
            NetBusbar currentBusbar = DesignElectricalNetworkComponent as NetBusbar;
            if (currentBusbar.ElectricalComponent.EquipotentialBoundingTypeOf.Value ==
                EarthConnectionTypeOfEnumeration.EquipotentialBounding.ToString())
            {                
                value = true;
            }
            return value;
        }

        #region ICalculation Members

        /// <summary>
        /// This methods checks that the offer rating of the switchboard whose main busbar this is
        /// is not smaller than the calculated current.
        /// </summary>
        public override bool CheckCalculation()
        {
            var calcOk = true;
            if (DesignElectricalNetworkComponent is NetBusbar busbar)
            {
                // Only switchboards offering more than one range value are checked, and only for
                // the switchboard's main busbar.
                if (busbar.BoxComponent is NetLVSwitchboard switchboard && switchboard.Range.AllowedDisplayedValues.Count > 1)
                {
                    if (switchboard.MainBusbar.Id == busbar.Id)
                    {
                        // Check that the offer rating is not smaller than calculated current.
                        var offerRating = switchboard.CalculateOfferRating;
                        // Both values are rounded to whole units before comparing, so 99.6 against
                        // 100.4 counts as equal (100 and 100) and raises no message.
                        if (switchboard.DisplayedResult is LVSwitchBoardDisplayResult switchboardResult && Math.Round(offerRating, 0) < Math.Round(switchboardResult.Current.Value, 0))
                        {
                            // The property decides whether a too-small rating is an error that
                            // fails the check or only a warning that leaves it passing.
                            if (TreatBusbarSolutionOfferRatingSmallerThanCalculatedCurrentAsError)
                            {
                                var sizingMessage = new SizingMessage(busbar.Id, Guid.Empty, "CRTL.CheckBusbarSolution.Error.OfferRatingSmallerThanCalculatedCurrent", MessagesLocalizer, ElectricalPropertyBuilder.Build(switchboardResult.Current.Value, Power10Ratio.e0, MksaUnit.ampere), ElectricalPropertyBuilder.Build(switchboard.Name));
                                ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                                calcOk = false;
                            }
                            else
                            {
                                var sizingMessage = new SizingMessage(busbar.Id, Guid.Empty, "CRTL.CheckBusbarSolution.Warning.OfferRatingSmallerThanCalculatedCurrent", MessagesLocalizer, ElectricalPropertyBuilder.Build(switchboard.Name), ElectricalPropertyBuilder.Build(switchboard.Range.Value), ElectricalPropertyBuilder.Build(switchboardResult.Current.Value, Power10Ratio.e0, MksaUnit.ampere));
                                ComponentSizingResult.SizingMessageCollection.Add(sizingMessage);
                            }
                        }
                    }
                }
            }
            return calcOk;
        }

        #endregion

        public override bool CheckBeforeSizing()
        {
            // Surge checks only run if the base checks pass; a base failure is returned unchanged.
            var value = base.CheckBeforeSizing();
            int noLoadConnected = 0;
            int noSPDSelectedToSensitiveBTSLoad = 0;
            bool isLoadBlockWithWTSinEnclousing = false;

            if (value)
            {
                if (DesignElectricalNetworkComponent.OwnerElectricalNetwork.ElectricalDistributionSolutionItem.SurgeProtectionIsEnabled.Value)
                {
                    if (DesignElectricalNetworkComponent is Distribution busbar)
                    {
                        //Validates scenario 1.
                        if (!busbar.IsPrimaryBusbar())
                        {
                            // Read once before the loop so the summary warnings below use the same
                            // value.
                            bool isBtsLightningLoadPressent = busbar.HasBtsLightingAttachedDownStream();

                            foreach (Terminal input in DesignElectricalNetworkComponent.AllTerminals.Values)
                            {
                                if (input.Type == TerminalType.Input && input.ConnectedConnection != null)
                                {
                                    var connectedComponent = input.ConnectedConnection.InputTerminal.OwnerComponent;
                                    //validates correct input
                                    if (connectedComponent.OwnerFunctionalBlock.IsLoadBlock())
                                    {
                                        var loadBlock = connectedComponent.OwnerFunctionalBlock as LoadBlock;
                                        isLoadBlockWithWTSinEnclousing = false;

                                        // Counts every load block fed from this busbar, with or
                                        // without a sensitive load.
                                        noLoadConnected++;

                                        //Creating scenario for Connected load Block with WTS
                                        if (loadBlock != null)
                                        {
                                            if (loadBlock.Cable != null)
                                            {
                                                if (loadBlock.Cable.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.OtherCalculation.ToString())
                                                {
                                                    isLoadBlockWithWTSinEnclousing = true;
                                                }
                                            }

                                            if (loadBlock.Bts != null)
                                            {
                                                if (loadBlock.Bts.ElectricalComponent.ComponentChangeChoice.Value == WiringSystemChoice.OtherCalculation.ToString())
                                                {
                                                    isLoadBlockWithWTSinEnclousing = true;
                                                }
                                            }
                                        }

                                        // The result of this call is discarded.
                                        if (((loadBlock.LoadItem.ElectricalComponent as AbstractLoad).OverVoltageSensitivity.Value || (loadBlock.Bts != null && loadBlock.Bts.ElectricalComponent.Length.Value > 10) || (loadBlock.Cable != null && loadBlock.Cable.ElectricalComponent.Length.Value > 10)))
                                        {
                                            busbar.HasSurgeArresterConnectedDownstream();
                                        }

                                        if ((loadBlock.LoadItem.ElectricalComponent as AbstractLoad).OverVoltageSensitivity.Value)
                                        {
                                            // Ten is the length threshold shared by BTS and cable;
                                            // a run of exactly 10 does not count.
                                            if ((loadBlock.Bts != null && loadBlock.Bts.ElectricalComponent.Length.Value > 10) || (loadBlock.Cable != null && loadBlock.Cable.ElectricalComponent.Length.Value > 10))  //Regardless of SPD selected
                                            {
                                                //If Wiring System present then agian calculation will be performed after Calculation so subtract that with option to calculate it manually.
                                                if (!isLoadBlockWithWTSinEnclousing)
                                                {
                                                    noSPDSelectedToSensitiveBTSLoad++;
                                                    // SPD is not selected for upstream busbar,but SPD is required.
                                                    if (!busbar.HasSurgeArresterConnectedDownstream())
                                                    {
                                                        SendWarning("CRTL.CheckSPD.Warning.SPDIsRequiredOnSecondary");
                                                        // Stops the terminal loop, so counters only reflect
                                                        // loads visited up to this point.
                                                        break; //As only single warning required
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            // With no sensitive long-run load counted, an SPD is reported as
                            // unneeded unless lighting BTS load is present; in that case it is
                            // unneeded only when that lighting load is not overvoltage sensitive.
                            if (noSPDSelectedToSensitiveBTSLoad == 0 && busbar.HasSurgeArresterConnectedDownstream() && !isBtsLightningLoadPressent)
                            {
                                //SPD is selected for NAKED busbar, but SPD is not required.
                                SendWarning("CRTL.CheckSPD.Warning.SPDIsNotRequired");//One fits all message
                            }
                            else if (noSPDSelectedToSensitiveBTSLoad == 0 && busbar.HasSurgeArresterConnectedDownstream() && isBtsLightningLoadPressent)
                            {
                                if (!busbar.IsBtsLightingLoadSensitiveToOverVoltage())
                                {
                                    SendWarning("CRTL.CheckSPD.Warning.SPDIsNotRequired");//One fits all message
                                }
                            }

                            // A busbar with an SPD but no connected loads and no lighting BTS load
                            // gets its own warning on top of the one above.
                            if (noLoadConnected == 0 && busbar.HasSurgeArresterConnectedDownstream() && !isBtsLightningLoadPressent)
                            {
                                SendWarning("CRTL.CheckSPD.Warning.NoLoadConnectedToBusbar");//One fits all message
                            }
                        }
                        else
                        {
                            //Validates scenario 2.
                            if (!busbar.HasSurgeArresterConnectedDownstream())
                            {
                                // Missing SPD on a primary busbar is the only surge case that
                                // fails the check and marks the result as an error.
                                SendWarning("CRTL.CheckSPD.Error.SPDIsRequiredOnPrimary"); //SPD is not selected for upstream primary busbar.
                                busbar.DisplayedResult.IsCalculationErrorHappen.Value = "Error";
                                value = false;
                            }
                        }
                    }
                }
            }
            return value;
        }

        private void SendWarning(string key)
        {
            IMessageLocalizer messageLocalizer = ElectricalNetworkCalculationResources.Instance.Dictionary;
            SizingMessage sizingMessage = new SizingMessage(DesignElectricalNetworkComponent.Id, Guid.Empty, key, messageLocalizer, DesignElectricalNetworkComponent.Name);
            MessagesNotifier.Instance.Notify(MessageBehavior.C1_STATIC, sizingMessage);

            // The error key must not downgrade the displayed state to a warning; the caller sets
            // "Error" itself.
            if (key != "CRTL.CheckSPD.Error.SPDIsRequiredOnPrimary")
            {
                DesignElectricalNetworkComponent.DisplayedResult.IsCalculationErrorHappen.Value = "Warning";
            }
        }
    }
}
