using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    [Serializable]
    public class NetPowerTransformer : Interconnection, INetLowVoltageSource, INetTransformer
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="electricalComponentItem">the power transformer electrical equipment item</param>
        /// <param name="block">the block associated with this object</param>
        public NetPowerTransformer(PowerTransformer electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetPowerTransformer)
        {
        }

        /// <summary>
        /// React on the change of the Sr property of the electrical component and propagate the demands resulting.
        /// </summary>
        /// <param name="sender">Sr property</param>
        /// <param name="e">Propriety changed event code for setter(not used)</param>
        void Sr_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // flag the solution to be computed again when the Sr gets unlocked.
            if (ChooseCurrentSolution != null && e.PropertyName == "IsLocked" && !ElectricalComponent.Sr.IsLocked)
            {
                ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }

            // callback in charge of updating the sub demands list
            var propagationOppositeTerminal = new List<Terminal> { Input };
            
            foreach (var anExploitationTerminalKvp in Input.ExploitationTerminalDictionary)
            {
                // Modes present on the terminal but removed from the network are skipped.
                if (OwnerElectricalNetwork.ExploitationModeDictionary.ContainsKey(anExploitationTerminalKvp.Key))
                {
                    UpdateCurrentDemandOnTerminal(anExploitationTerminalKvp.Value);

                    // Sr changed the current demand, so the power demand is propagated from the
                    // input terminal to the connected terminal.
                    Propagate.DoPropagateToOppositeConnectedTerminal(OwnerElectricalNetwork, anExploitationTerminalKvp.Key, PropagationTypeEnumeration.PowerDemandPropagation, propagationOppositeTerminal);
                }
            }
        }

        /// <summary>
        /// React on events triggered by the electrical component.
        /// </summary>
        /// <param name="sender">electrical component</param>
        /// <param name="e">Propriety changed event code for setter</param>
        void ElectricalComponent_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            // The handler is shared by VrInput, ConnectionInput, ConnectionOutput, Insulation and
            // Vr. Only value changes mark the solution for recomputation; changes to lock state
            // and similar are ignored.
            switch (e.PropertyName)
            {
                case "Value" :
                    if (ChooseCurrentSolution != null)
                    {
                        ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                    }
                    break;
            }
        }

       
        /// <summary>
        /// Trigger a computation of the set of solutions available for this component.
        /// </summary>
        protected override void ChooseCurrentSolutionIsset()
        {
            //just sets the SolutionNeedToBeComputed. The chosen solution will actually be computed during the next pmv computation.
            PowerDemandModifiedFlipFlop(null, null);
        }

        /// <summary>
        /// An access to the electrical equipment.
        /// </summary>
        public PowerTransformer ElectricalComponent
        {
            // This is null if the base component is not a PowerTransformer.
            get { return base.ElectricalComponent as PowerTransformer; }
            set { base.ElectricalComponent = value; }
        }

        public PowerTransformer Transformer
        {
            get { return ElectricalComponent; }
        }

        /// <summary>
        /// Access the terminal through which the power is outputted
        /// </summary>
        public Terminal Output
        {
            get { return AllTerminals.GetFirstTerminal(TerminalType.Output); }
        }

        /// <summary>
        /// Access the terminal through which the power is inputted
        /// </summary>
        public Terminal Input
        {
            get { return AllTerminals.GetFirstTerminal(TerminalType.Input); }
        }


        protected override DisplayResult CreateDisplayResult()
        {
            var result = DisplayResultFactory.Instance.CreateTransformerDisplayResult();
            // Alternate results are enabled for transformer displays, which works with
            // AlternativeResultPropertyChanged.
            result.IsAlternateResultEnabled = true;
            return result;
        }

        /// <summary>
        /// Factory methode that creates expoitation network component of the right type.
        /// </summary>
        /// <param name="exploitationModeId">the exploitation mode for the component to be created</param>
        /// <returns>an Exploitation network component (Source, StarCenter, Component, etc.)</returns>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetPowerTransformer(this, exploitationModeId);
        }

        /// <summary>
        /// subscribe to events sent by the electrical component (in order to be informed of changes in both directions (electrical component/ electrical network)).
        /// </summary>
        /// <param name="theExploitationModeId">The concerned exploitation mode</param>
        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            // Base class.
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);

            // Subscribe to properties change events.
            ElectricalComponent.Sr.PropertyChanged += Sr_PropertyChanged;
            // Sr has its own handler because it also refreshes the current demand; the other
            // properties only raise the recompute flag.
            ElectricalComponent.VrInput.PropertyChanged += ElectricalComponent_PropertyChanged;
            ElectricalComponent.ConnectionInput.PropertyChanged += ElectricalComponent_PropertyChanged;
            ElectricalComponent.ConnectionOutput.PropertyChanged += ElectricalComponent_PropertyChanged;
            ElectricalComponent.Insulation.PropertyChanged += ElectricalComponent_PropertyChanged;
            ElectricalComponent.Vr.PropertyChanged += ElectricalComponent_PropertyChanged;

            // Subscribe to events.
            ExploitationElectricalComponents[theExploitationModeId].PowerDemandModifiedFlipFlop.ValueChanged +=
                PowerDemandModifiedFlipFlop;
        }

        /// <summary>
        /// unsubscribe to events sent by the electrical component (in order to be informed of changes in both directions (electrical component/ electrical network)).
        /// </summary>
        /// <param name="theExploitationModeId">The concerned exploitation mode</param>
        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            // Get the exploitation electrical network component
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = ExploitationElectricalComponents[theExploitationModeId];

            // Unsubscribe to properties change events.
            ElectricalComponent.Sr.PropertyChanged -= Sr_PropertyChanged;            
            // Every handler added in the subscribe method must be removed here, or events keep
            // reaching this object after unsubscribing.
            ElectricalComponent.VrInput.PropertyChanged -= ElectricalComponent_PropertyChanged;
            ElectricalComponent.ConnectionInput.PropertyChanged -= ElectricalComponent_PropertyChanged;
            ElectricalComponent.ConnectionOutput.PropertyChanged -= ElectricalComponent_PropertyChanged;
            ElectricalComponent.Insulation.PropertyChanged -= ElectricalComponent_PropertyChanged;
            ElectricalComponent.Vr.PropertyChanged -= ElectricalComponent_PropertyChanged;

            // Unsubscribe to events.
            exploitationElectricalNetworkComponent.PowerDemandModifiedFlipFlop.ValueChanged -=
                PowerDemandModifiedFlipFlop;
            
            // Base class.
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);
        }

        /// <summary>
        /// flag the solution as needing to be computed if there is a solution to be chosen.
        /// </summary>
        private void PowerDemandModifiedFlipFlop(object sender, EventArgs e)
        {
            // Without a solution to choose there is nothing to recompute, so the flag is left as
            // it is.
            if (ChooseCurrentSolution != null)
            {
                ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }

        /// <summary>
        /// Propagates the vr_network value to the upstream component or the vr_component value to the downstream one
        /// </summary>
        /// <param name="theTerminal">the connexion through which the voltage should be propagated</param>
        protected override List<Terminal> DoPropagateVoltage(Terminal theTerminal)
        {
            var terminalUpdated = new List<Terminal>();

            // text not nullity verification to avoid a mass parsing.
            if (null != theTerminal)
            {
                // A terminal that is not null may only be the first (input) or second (output)
                // terminal; any other terminal throws.
                if (FirstTerminal.Id == theTerminal.Id)
                {
                    // if value change when writing a value in the component then it is a manual change
                    if (ElectricalComponent.VrInput.Value != (int)theTerminal.Vr)
                    {
                        // This write raises VrInput.PropertyChanged, which sets
                        // SolutionNeedToBeComputed when a solution is to be chosen.
                        ElectricalComponent.VrInput.Value = (int)theTerminal.Vr;
                    }
                }
                else
                    if (SecondTerminal.Id == theTerminal.Id)
                    {
                        // if value change when writing a value in the component then it is a manual change
                        if (ElectricalComponent.Vr.Value != theTerminal.Vr)
                        {
                            ElectricalComponent.Vr.Value = theTerminal.Vr;
                        }
                    }
                    else
                    {
                        throw new InvalidNetworkException("Network.Topology.Terminals.Error.NotComponentTerminal", ElectricalTopologyExceptionDictionaryAccessor.Instance);
                    }
            }

            // upstream propagation
            if (FirstTerminal.Vr != ElectricalComponent.VrInput.Value)
            {
                FirstTerminal.Vr = ElectricalComponent.VrInput.Value;
                terminalUpdated.Add(FirstTerminal);
            }

            // downstream propagation
            if (SecondTerminal.Vr != ElectricalComponent.Vr.Value)
            {
                SecondTerminal.Vr = ElectricalComponent.Vr.Value;
                terminalUpdated.Add(SecondTerminal);
            }

            // Only terminals whose voltage actually changed are returned, so propagation stops
            // once values settle.
            return terminalUpdated;
        }

        /// <summary>
        /// Propagates the feeder SEA to the LV man of the network (bidirectionnal propagation is no allowed on this method)
        /// </summary>
        /// <param name="theTerminal">The connexion through which the SEA should be propagated</param>
        protected override List<Terminal> DoPropagateSEA(Terminal theTerminal)
        {
            var terminalUpdated = new List<Terminal>();

            // text not nullity verification to avoid a mass parsing.
            if ((null != theTerminal) && (FirstTerminal.Id != theTerminal.Id))
            {

                if (SecondTerminal.Id == theTerminal.Id)
                {
                    // The enum is compared through its string form because the property stores a
                    // string.
                    if (String.Compare(ElectricalComponent.SystemEarthingArrangement.Value, theTerminal.SEA.ToString(), StringComparison.Ordinal) != 0)
                    // if value change when writing a value in the component then it is a manual change
                    {
                        ElectricalComponent.SystemEarthingArrangement.Value = theTerminal.SEA.ToString();
                    }
                }
                else
                {
                    throw new InvalidNetworkException("Network.Topology.Terminals.Error.NotComponentTerminal", ElectricalTopologyExceptionDictionaryAccessor.Instance);
                }
            }

            // operate the propagation.
            if (String.Compare(ElectricalComponent.SystemEarthingArrangement.Value, SecondTerminal.SEA.ToString(), StringComparison.Ordinal) != 0)
            {
                // Enum.Parse throws if the stored string is not a name of
                // SystemEarthingArrangementEnumeration. The input terminal's arrangement is never
                // set here.
                SecondTerminal.SEA = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), ElectricalComponent.SystemEarthingArrangement.Value);
                terminalUpdated.Add(SecondTerminal);
            }

            return terminalUpdated;
        }

        /// <summary>
        /// Propagates the apparent power and current through the network by using the terminals field value and the base load value.
        /// </summary>
        /// <param name="theExploitationModeId">the exploitation mode to propagate the current in</param>
        /// <param name="theTerminal">the connexion through which the current should be propagated</param>
        protected override List<Terminal> DoPropagateSourceCurrent(Guid theExploitationModeId, Terminal theTerminal)
        {
            // retrieve the current exploitation electrical component
            ExploitationElectricalNetworkComponent currentExploitationElectricalNetworkComponent = ExploitationElectricalComponentDictionary[theExploitationModeId];

            // List of terminals that need to be updated.
            List<Terminal> terminalUpdated = new List<Terminal>();

            // update the connection with an hidden powersource inside
            // it is assured by the propagation selector that the propagation source current goes only from the transformer and not to it.
            foreach (Terminal currentTerminal in AllTerminals.Values)
            {
                // Only output terminals are fed, and only for exploitation modes the terminal
                // knows; input terminals are never written here.
                if (currentTerminal.Type == TerminalType.Output
                    && currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                {
                    bool needingToBePropagated = false;
                    ExploitationTerminal exploitationTerminal = currentTerminal.ExploitationTerminalDictionary[theExploitationModeId];

                    // A connected output takes the values computed for this mode on the component.
                    // An unconnected one is cleared so stale values do not stay downstream.
                    if (currentTerminal.ConnectedConnection != null)
                    {
                        if (exploitationTerminal.ThreePhasesSourceCurrent != currentExploitationElectricalNetworkComponent.ThreePhasesSourceCurrent)
                        {
                            exploitationTerminal.ThreePhasesSourceCurrent = currentExploitationElectricalNetworkComponent.ThreePhasesSourceCurrent;
                            needingToBePropagated = true;
                        }

                        if (exploitationTerminal.SourcePower != currentExploitationElectricalNetworkComponent.SourcePower)
                        {
                            exploitationTerminal.SourcePower = currentExploitationElectricalNetworkComponent.SourcePower;
                            needingToBePropagated = true;
                        }

                        if (exploitationTerminal.PowerDemand != currentExploitationElectricalNetworkComponent.PowerDemand)
                        {
                            exploitationTerminal.PowerDemand = currentExploitationElectricalNetworkComponent.PowerDemand;
                            needingToBePropagated = true;
                        }

                        if (exploitationTerminal.DistortingPowerDemand != currentExploitationElectricalNetworkComponent.DistortingPowerDemand)
                        {
                            exploitationTerminal.DistortingPowerDemand = currentExploitationElectricalNetworkComponent.DistortingPowerDemand;
                            needingToBePropagated = true;
                        }
                    }
                    else
                    {
                        // reset the current and powers from the terminal.                    
                        if (exploitationTerminal.ThreePhasesSourceCurrent != ThreePhasesCurrent.Zero)
                        {
                            exploitationTerminal.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                            needingToBePropagated = true;
                        }

                        if (exploitationTerminal.SourcePower != ThreePhasesElectricalPower.Zero)
                        {
                            exploitationTerminal.SourcePower = ThreePhasesElectricalPower.Zero;
                            needingToBePropagated = true;
                        }

                        if (exploitationTerminal.PowerDemand != ThreePhasesElectricalPower.Zero)
                        {
                            exploitationTerminal.PowerDemand = ThreePhasesElectricalPower.Zero;
                            needingToBePropagated = true;
                        }

                        if (exploitationTerminal.DistortingPowerDemand != ThreePhasesElectricalPower.Zero)
                        {
                            exploitationTerminal.DistortingPowerDemand = ThreePhasesElectricalPower.Zero;
                            needingToBePropagated = true;
                        }
                    }

                    // manage next recursivity.
                    if (needingToBePropagated)
                    {
                        // populate the list of modified networks.
                        terminalUpdated.Add(currentTerminal);
                    }
                }
            }

            // return informations regarding the source propagation
            return terminalUpdated;
        }

        /// <summary>
        /// Propagates the power demand and power value through the network by using the terminals field value and the base load value.
        /// </summary>
        /// <param name="theExploitationModeId">the exploitation mode to propagate the demand in</param>
        /// <param name="theTerminal">the connexion through which the demand should be propagated</param>
        protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
        {
            ExploitationElectricalNetworkComponent currentExploitationElectricalNetworkComponent = ExploitationElectricalComponentDictionary[theExploitationModeId];

            // calculate the demand of this node.
            currentExploitationElectricalNetworkComponent.CalculatePowerDemand();

            // List of terminals that need to be updated.
            List<Terminal> terminalUpdated = new List<Terminal>();

            // loop on down stream connection in order tp propagate it.
            foreach (var outputTerminal in from currentTerminal in AllTerminals.Values where currentTerminal.Type == TerminalType.Output || currentTerminal.Type == TerminalType.MultiNetSources where currentTerminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId) select currentTerminal)
            {
                bool needingToBePropagated = false;

                ExploitationTerminal exploitationTerminal = outputTerminal.ExploitationTerminalDictionary[theExploitationModeId];

                if (null != outputTerminal.ConnectedConnection)
                {
                    // propagate in the exploitation terminal the exploitation network component real power
                    if (exploitationTerminal.ThreePhaseElectricalPowerDemand != currentExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand)
                    {
                        exploitationTerminal.ThreePhaseElectricalPowerDemand = currentExploitationElectricalNetworkComponent.ThreePhaseElectricalPowerDemand;
                        needingToBePropagated = true;
                    }

                    // propagate of the number of component holded by this component
                    if (exploitationTerminal.ComponentCount != currentExploitationElectricalNetworkComponent.ComponentCount.Value)
                    {
                        exploitationTerminal.ComponentCount = currentExploitationElectricalNetworkComponent.ComponentCount.Value;
                        needingToBePropagated = true;
                    }

                    // The MV current demand (Sr at VrInput) is rewritten on every pass on the input terminal and
                    // handed to the MV side, as Sr_PropertyChanged does; the output keeps the LV demand its connection brings.
                    UpdateCurrentDemandOnTerminal(Input.ExploitationTerminalDictionary[theExploitationModeId]);
                    Propagate.DoPropagateToOppositeConnectedTerminal(OwnerElectricalNetwork, theExploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, new List<Terminal> { Input });
                }
                else
                {
                    // reset the power on the terminal.
                    if (exploitationTerminal.ThreePhaseElectricalPowerDemand != ThreePhasesElectricalPower.Zero)
                    {
                        exploitationTerminal.ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                        needingToBePropagated = true;
                    }

                    // reset the component count on the terminal.
                    if (exploitationTerminal.ComponentCount != 1)
                    {
                        exploitationTerminal.ComponentCount = 1;
                        needingToBePropagated = true;
                    }
                }

                if (needingToBePropagated)
                {
                    // populate the list of modified networks.
                    terminalUpdated.Add(outputTerminal);
                }

            }

            // return informations regarding the demand propagation
            return terminalUpdated;
        }

        /// <summary>
        /// Update the current demand (3phase) on terminal by using the component Sr and the Vr electrical value and assuming a  perfectly balanced.
        /// </summary>
        /// <param name="theExploitationTerminal"></param>
        private void UpdateCurrentDemandOnTerminal(ExploitationTerminal theExploitationTerminal)
        {
            // Line current for a balanced three-phase load, I = Sr / (sqrt(3) * VrInput). Example:
            // Sr 1000000 and VrInput 20000 give about 28.87 per phase. A zero VrInput gives
            // infinity, or NaN when Sr is also zero, and is written to the terminal unchecked.
            var current = ElectricalComponent.Sr.Value / (Math.Sqrt(3)* ElectricalComponent.VrInput.Value);
            theExploitationTerminal.ThreePhasesCurrentDemand = new ThreePhasesCurrent(current, current, current);
            // The same value is used with and without Ku, so no utilisation factor is applied to
            // the transformer's own demand.
            theExploitationTerminal.ThreePhasesCurrentDemandWithKu = new ThreePhasesCurrent(current, current, current);
        }


        /// <summary>
        /// Get and set of the sizing result.
        /// </summary>
        public TransformerSizingResult SizingResult
        {
            get { return base.SizingResult as TransformerSizingResult; }
            set { base.SizingResult = value; }
        }

        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new TransformerSizingResult();
        }

        /// <summary>
        /// Update the electrical component hosting the solution parameters with current result.
        /// </summary>
        protected override void UpdateComponentPropertiesContainingSizingResult()
        {
            // get and cast the solution
            ElectricalEquipment.InternationalIec.PowerTransformer currentPowerTransformerComponent = ElectricalComponent as ElectricalEquipment.InternationalIec.PowerTransformer;
            // Both casts use as and are then dereferenced unchecked, so the component must be the
            // IEC PowerTransformer and the current solution a TransformerSolution.
            TransformerSolution currentSizingResult = CurrentSolution as TransformerSolution;

            // disabling coherance mode
            currentPowerTransformerComponent.DisableCoheranceMode();


            // propagation of the solution parameters to the electrical properties
            currentPowerTransformerComponent.Insulation.SizedValue = currentSizingResult.Insulation;
            currentPowerTransformerComponent.Sr.SizedValue = currentSizingResult.Sr;
            currentPowerTransformerComponent.Frequency.SizedValue = currentSizingResult.Frequency;
            currentPowerTransformerComponent.LossesType.SizedValue = currentSizingResult.LossesType;
            currentPowerTransformerComponent.Vr.SizedValue = currentSizingResult.Vr;
            currentPowerTransformerComponent.VrInput.SizedValue = currentSizingResult.VrInput;
            currentPowerTransformerComponent.ConnectionInput.SizedValue = currentSizingResult.ConnectionInputSolution;
            currentPowerTransformerComponent.ConnectionOutput.SizedValue = currentSizingResult.ConnectionOutputSolution;
            currentPowerTransformerComponent.Ukr.SizedValue = currentSizingResult.UkrT;
            currentPowerTransformerComponent.Pr.SizedValue = currentSizingResult.PkrT;
            // The no-load output voltage is truncated to int for the property.
            currentPowerTransformerComponent.VrOutputNoLoad.SizedValue = (int)currentSizingResult.UrOutputNoLoad;
            currentPowerTransformerComponent.Qr.SizedValue = currentSizingResult.Qtr0;


            // enabling coherance mode
            currentPowerTransformerComponent.EnableCoheranceMode();


            // propagation of the solution parameters from the electrical properties to the values if they are not locked.
            /////////////////////////////////////////////////////////////////////////////////////////////////////////////
            if (!currentPowerTransformerComponent.Range.IsLocked)
            {
                currentPowerTransformerComponent.Range.Value = currentSizingResult.Range;
            }

            if (!currentPowerTransformerComponent.Ukr.IsLocked && !currentPowerTransformerComponent.IsAlternateResult)
            {
                currentPowerTransformerComponent.Ukr.Value = currentSizingResult.UkrT;
            }

            if (!currentPowerTransformerComponent.Qr.IsLocked)
            {
                currentPowerTransformerComponent.Qr.Value = currentSizingResult.Qtr0;
            }

            if (!currentPowerTransformerComponent.Uit0.IsLocked && !currentPowerTransformerComponent.IsAlternateResult)
            {
                currentPowerTransformerComponent.Uit0.Value = currentSizingResult.Uit0;
            }

            if (!currentPowerTransformerComponent.VrOutputNoLoad.IsLocked && !currentPowerTransformerComponent.IsAlternateResult)
            {
                // The authorized values are narrowed to the one sized value, which also becomes
                // the selected value.
                currentPowerTransformerComponent.VrOutputNoLoad.UpdateAuthorizedValues(new List<int> { (int)currentSizingResult.UrOutputNoLoad }, (int)currentSizingResult.UrOutputNoLoad);
            }

            // case of the writable values.
            if (!currentPowerTransformerComponent.Sr.IsLocked)
            {
                // Setting Sr raises Sr_PropertyChanged, which recomputes the current demand and
                // propagates the power demand again.
                currentPowerTransformerComponent.Sr.Value = currentSizingResult.Sr;
            }

            if (!currentPowerTransformerComponent.Pr.IsLocked && !currentPowerTransformerComponent.IsAlternateResult)
            {
                currentPowerTransformerComponent.Pr.Value = currentSizingResult.PkrT;
            }

            // updating the readonlyworking values.
            // this step is necessary only if the electrical component is in method 3.
            /////////////////////////////////////////////////////////////////////////////////////////////////////////////
            if (string.Compare(currentPowerTransformerComponent.CoherenceMode.Value, "Method3", StringComparison.Ordinal) == 0)
            {
                currentPowerTransformerComponent.X1.SizedValue = currentSizingResult.X1;
                currentPowerTransformerComponent.R1.SizedValue = currentSizingResult.R1;

                if (!currentPowerTransformerComponent.X1.IsLocked)
                {
                    currentPowerTransformerComponent.X1.Value = currentSizingResult.X1;
                }

                if (!currentPowerTransformerComponent.R1.IsLocked)
                {
                    currentPowerTransformerComponent.R1.Value = currentSizingResult.R1;
                }

                // In Method3 the no-load voltage is the factory M value times Vr, truncated to
                // int. This write ignores the VrOutputNoLoad lock.
                currentPowerTransformerComponent.VrOutputNoLoad.Value =
                (int)((ElectricalResourcesFactory.Instance.RetrieveMValue()) * currentPowerTransformerComponent.Vr.Value);
            }

            // The shown result reads the Ukr written above.
            ManageNewSizingResultSolution();
        }

        public void AlternativeResultPropertyChanged()
        {
            if (DisplayedResult != null)
            {
                // Sizing values are written back only when leaving the alternate result. Switching
                // to it keeps the current values.
                if (!ElectricalComponent.IsAlternateResult)
                {
                    UpdateComponentPropertiesContainingSizingResult();
                }

                ElectricalComponent.WriteIsAlternateResult(ElectricalComponent.IsAlternateResult);
                // Any switch while a result is displayed makes the network sizing result invalid.
                OwnerElectricalNetwork.IsSizingResultValid = false;
            }
        }
    }
}
