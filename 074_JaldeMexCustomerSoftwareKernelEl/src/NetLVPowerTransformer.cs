using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Propagation;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;

    /// <summary>
    /// LVLV Transformer used in a network
    /// </summary>
    [Serializable]
    public class NetLVPowerTransformer : Interconnection, IInterconnection, INetLowVoltageSource, INetTransformer, IEnclosedIntoBoxComponent, IIdentifiable
    {
        /// <summary>
        /// Enclosing box for this transformer. It is only stored here and read back through
        /// BoxComponent; this class puts no rule on it.
        /// </summary>
        private IBoxComponent boxComponentProperty;

        #region Constructor
        /// <summary>
        /// Network transformer constructor
        /// </summary>
        /// <param name="electricalComponentItem">The electrical component of the item</param>
        /// <param name="block">The block instantiating the transformer</param>
        public NetLVPowerTransformer(LVLVPowerTransformer electricalComponentItem, FunctionalBlock block)
            : base(electricalComponentItem, block, ElectricalNetworkComponentTypeEnumeration.NetLVPowerTransformer)
        {
        }
        #endregion

        #region Event handling
        /// <summary>
        /// Handler on Sr.PropertyChanged. UnsubscribeToElectricalComponentEvent removes it by
        /// delegate equality, so the method name must stay the same on both sides.
        /// </summary>
        void Sr_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A new computation is requested only when Sr goes from locked to unlocked. Locking
            // Sr, or any other property change, does nothing. When ChooseCurrentSolution is null,
            // the exploitation is not calculable and no recomputation is requested.
            if ((ChooseCurrentSolution != null) && (e.PropertyName == "IsLocked") && (!ElectricalComponent.Sr.IsLocked))
            {
                ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }

        /// <summary>
        /// Any change of the primary rated voltage marks the solution as stale, but only when a
        /// solution chooser is attached.
        /// </summary>
        void VrInput_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if ((e.PropertyName == "Value") && (ChooseCurrentSolution != null))
            {
                ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }
        }

        /// <summary>
        /// Simulates the chooseCurrentSolution.
        /// </summary>
        protected override void ChooseCurrentSolutionIsset()
        {
            //simulates a modification of PowerDemandModifiedFlipFlop
            PowerDemandModifiedFlipFlop(null, null);
        }
        #endregion

        #region Public properties
        /// <summary>
        /// Gets or sets a LVLV power transformer
        /// </summary>
        public LVLVPowerTransformer ElectricalComponent
        {
            get
            {
                return base.ElectricalComponent as LVLVPowerTransformer;
            }
            set
            {
                base.ElectricalComponent = value;
            }
        }

        /// <summary>
        /// Gets the component transformer
        /// </summary>
        public PowerTransformer Transformer
        {
            get
            {
                return this.ElectricalComponent;
            }
        }        

        /// <summary>
        /// Gets the output terminal
        /// </summary>
        /// <returns>the output terminal</returns>
        public Terminal Output
        {
            get
            {
                return this.AllTerminals.GetFirstTerminal(TerminalType.Output);
            }
        }

        /// <summary>
        /// Gets or sets the box component enclosing the transformer
        /// </summary>
        public IBoxComponent BoxComponent
        {
            get
            {
                return this.boxComponentProperty;
            }
            set
            {
                this.boxComponentProperty = value;
            }
        }
        #endregion

        #region Exploitation element management
        /// <summary>
        /// Creates a new exploitation component
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id</param>
        /// <returns>The exploitation network transformer</returns>
        protected override ExploitationElectricalNetworkComponent CreateExploitationElectricalNetworkComponent(Guid exploitationModeId)
        {
            return new ExploitationNetLVLVPowerTransformer(this, exploitationModeId);
        }
        #endregion

        #region Miscellaneous management
        /// <summary>
        /// Subscribe to electrical component events
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode ID to check</param>
        public override void SubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            base.SubscribeToElectricalComponentEvent(theExploitationModeId);
            this.ElectricalComponent.Sr.PropertyChanged += new PropertyChangedEventHandler(Sr_PropertyChanged);
            this.ElectricalComponent.VrInput.PropertyChanged += new PropertyChangedEventHandler(VrInput_PropertyChanged);
            this.ElectricalComponent.Polarity.PropertyChanged += new PropertyChangedEventHandler(Polarity_PropertyChanged);
            this.ExploitationElectricalComponents[theExploitationModeId].PowerDemandModifiedFlipFlop.ValueChanged += new EventHandler(PowerDemandModifiedFlipFlop);
        }

        /// <summary>
        /// Unsubscribe to electrical component events
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode ID to check</param>
        public override void UnsubscribeToElectricalComponentEvent(Guid theExploitationModeId)
        {
            // This indexer lookup runs before any handler is removed. An exploitation mode id with
            // no entry fails here, and in that case none of the handlers are detached.
            ExploitationElectricalNetworkComponent exploitationElectricalNetworkComponent = this.ExploitationElectricalComponents[theExploitationModeId];
            this.ElectricalComponent.Sr.PropertyChanged -= new PropertyChangedEventHandler(Sr_PropertyChanged);
            this.ElectricalComponent.VrInput.PropertyChanged -= new PropertyChangedEventHandler(VrInput_PropertyChanged);
            this.ElectricalComponent.Polarity.PropertyChanged -= new PropertyChangedEventHandler(Polarity_PropertyChanged);
            exploitationElectricalNetworkComponent.PowerDemandModifiedFlipFlop.ValueChanged -= new EventHandler(PowerDemandModifiedFlipFlop);

            // Handlers are detached first and the base class runs last, while the exploitation
            // component is still reachable through the dictionary.
            base.UnsubscribeToElectricalComponentEvent(theExploitationModeId);
        }

        /// <summary>
        /// Raised by the exploitation component's PowerDemandModifiedFlipFlop event.
        /// ChooseCurrentSolutionIsset also calls it directly with null sender and args, so it must
        /// not read either of them.
        /// </summary>
        private void PowerDemandModifiedFlipFlop(object sender, EventArgs e)
        {
            if (this.ChooseCurrentSolution != null)//ChooseCurrentSolution is null for not calculable exploitation with component.
            {
                //simulate a modification on Sr/Sn to update cos phi and so on, and then run the iteration
                this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
            }

        }

        /// <summary>
        /// Only a change of the secondary polarity Value requests a new computation. Changes to
        /// other properties of Polarity, such as lock or applicability, are ignored.
        /// </summary>
        private void Polarity_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                if (this.ChooseCurrentSolution != null)//ChooseCurrentSolution is null for not calculable exploitation with component.
                {
                    //simulate a modification on Sr/Sn to update cos phi and so on, and then run the iteration
                    this.ElectricalComponent.SolutionNeedToBeComputed.Value = true;
                }
            }
        }
        #endregion

        #region Propagation management
        /// <summary>
        /// Propagates the polarity changes
        /// </summary>
        /// <param name="theTerminal">the propagation start terminal</param>
        /// <returns>the modified terminal list</returns>
        protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            // Stays Undefined when no output or coupler terminal is connected. That Undefined is then
            // written to the component, and writing Undefined turns off the Sr lock check below.
            PolarityEnumeration terminalNewPolarity = PolarityEnumeration.Undefined;
            List<Terminal> toReturn = new List<Terminal>();

            if (this.ElectricalComponent != null)
            {
                // A null terminal means the propagation did not come from a terminal. In that case
                // the polarity already stored on the component is kept, and nothing is written
                // back.
                if (theTerminal == null)
                {
                    //if a terminal changed, then the transformer does not have a terminal connected (temporarely) but it keeps its polarity.
                    //Considering a terminal, even if useless has the advantage to get the primary polarity to back propagate if the transformer is connected again at sizing time
                    terminalNewPolarity = this.ElectricalComponent.PolarityAsEnum;
                }
                else
                {
                    foreach (Terminal term in this.AllTerminals.Values)
                    {
                        // The first connected Output or Coupler terminal decides the secondary
                        // polarity. The order comes from the enumeration of the AllTerminals
                        // values, so if several such terminals are connected, only the first one
                        // found counts.
                        if ((term.ConnectedConnection != null) && ((term.Type == TerminalType.Output) || (term.Type == TerminalType.Coupler)))
                        {
                            terminalNewPolarity = term.Polarity;
                            break;
                        }
                    }

                    this.ElectricalComponent.Polarity.Value = terminalNewPolarity.ToString();

                    // The output side counts as valid only when it is OppositePolarity or
                    // SamePolarity. Undefined and any other value fail this test.
                    bool isPolarityOut = (this.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.OppositePolarity || this.ElectricalComponent.PolarityAsEnum == PolarityEnumeration.SamePolarity);
                    bool isPolarityIn = (this.ElectricalComponent.PrimaryPolarityAsEnum == PolarityEnumeration.OppositePolarity || this.ElectricalComponent.PrimaryPolarityAsEnum == PolarityEnumeration.SamePolarity);

                    bool isPolarityOk = isPolarityOut && isPolarityIn;
                    // A locked Sr no longer fits when either side has no usable polarity. In that
                    // case the user is warned and Sr is unlocked so the sizing can choose it
                    // again.
                    if (this.ElectricalComponent.Polarity.Value != PolarityEnumeration.Undefined.ToString() // Do not takes into account the dependency when value is not set.
                        && this.ElectricalComponent.Sr.IsLocked
                        && !isPolarityOk)
                    {
                        ElectricalTopologyResources tel = ElectricalTopologyResources.Instance;
                        IMessageLocalizer mes = tel.Dictionary;
                        MessagesNotifier.Instance.Notify(MessageBehavior.Warning, new LocalizedMessage(this.Id, "Message.LVLVPowerTransformer.SrUnlock", mes, this.Name));

                        // Unlocking raises Sr.PropertyChanged. Sr_PropertyChanged then sets
                        // SolutionNeedToBeComputed when a solution chooser is attached.
                        this.ElectricalComponent.Sr.IsLocked = false;
                    }
                }

                // The primary polarity is pushed back onto every Input and MultiNetSources
                // terminal. This runs even when theTerminal is null, so a transformer that was
                // disconnected still passes its primary polarity back upstream once it is
                // connected again.
                PolarityEnumeration primaryPolarity = this.ElectricalComponent.PrimaryPolarityAsEnum;
                foreach (Terminal term in this.AllTerminals.Values)
                {
                    if (term.Type == TerminalType.Input || term.Type == TerminalType.MultiNetSources)
                    {
                        if (term.Polarity != primaryPolarity)
                        {
                            term.Polarity = primaryPolarity;
                            // Only terminals whose polarity actually changed are returned. This
                            // keeps the propagation from running again on terminals that did not
                            // change.
                            toReturn.Add(term);
                        }
                    }
                }

            }

            return toReturn;
        }

        /// <summary>
        /// Triggers the voltage propagation
        /// </summary>
        /// <param name="theTerminal">The terminal that triggers the propagation</param>
        /// <returns>The modified terminal list</returns>
        protected override List<Terminal> DoPropagateVoltage(Terminal theTerminal)
        {
            List<Terminal> toReturn = new List<Terminal>();

            if (theTerminal != null)
            {
                // The first terminal carries the primary voltage and the second terminal carries
                // the secondary voltage. Any other terminal is a topology error and throws.
                if (this.FirstTerminal.Id == theTerminal.Id)
                {
                    // U1-2
                    if (this.ElectricalComponent.VrInput.Value != (int)theTerminal.Vr)
                    {
                        // VrInput is an integer property, so the terminal voltage is truncated
                        // toward zero. For example, 400.7 becomes 400. The comparison above uses
                        // the same cast, so a fractional part alone never triggers a write.
                        this.ElectricalComponent.VrInput.Value = (int)theTerminal.Vr;

                        // The primary current follows the new input voltage: the demand already passed up is handed on again.
                        foreach (Guid exploitationModeId in new List<Guid>(this.ExploitationElectricalComponentDictionary.Keys))
                        {
                            Propagate.DoPropagateToOppositeConnectedTerminal(OwnerElectricalNetwork, exploitationModeId, PropagationTypeEnumeration.PowerDemandPropagation, this.DoPropagatePowerDemand(exploitationModeId, false));
                        }
                    }
                }
                else if (this.SecondTerminal.Id == theTerminal.Id)
                {
                    // U2-2
                    if (this.ElectricalComponent.Vr.Value != theTerminal.Vr)
                    {
                        this.ElectricalComponent.Vr.Value = theTerminal.Vr;
                    }
                }
                else
                {
                    // the terminal is unknown
                    throw new InvalidNetworkException("Network.Topology.Terminals.Error.NotComponentTerminal", ElectricalTopologyExceptionDictionaryAccessor.Instance);
                }
            }

            // propagate primary VRated on our terminal
            if (this.FirstTerminal.Vr != this.ElectricalComponent.VrInput.Value)
            {
                this.FirstTerminal.Vr = this.ElectricalComponent.VrInput.Value;
                toReturn.Add(this.FirstTerminal);
            }

            // propagate secondary VRated on our terminal
            if (this.SecondTerminal.Vr != this.ElectricalComponent.Vr.Value)
            {
                this.SecondTerminal.Vr = this.ElectricalComponent.Vr.Value;
                toReturn.Add(this.SecondTerminal);
            }

            return toReturn;
        }

        /// <summary>
        /// Triggers the SEA propagation
        /// </summary>
        /// <param name="theTerminal">The terminal that triggers the propagation</param>
        /// <returns>The modified terminal list</returns>
        protected override List<Terminal> DoPropagateSEA(Terminal theTerminal)
        {
            List<Terminal> toReturn = new List<Terminal>();
            LVLVPowerTransformer myTransformer = this.ElectricalComponent;

            if (theTerminal != null)
            {
                if (this.FirstTerminal.Id == theTerminal.Id)
                {
                    // SEA1-2
                    if (string.Compare(myTransformer.PrimarySystemEarthingArrangement.Value, theTerminal.SEA.ToString(), StringComparison.Ordinal) != 0)
                    {
                        myTransformer.PrimarySystemEarthingArrangement.Value = theTerminal.SEA.ToString();
                        // On an autotransformer the primary and secondary share the same earthing
                        // arrangement. Setting the primary here therefore also overwrites the
                        // secondary, and that value is then pushed to the second terminal below.
                        if (myTransformer.IsAutoTransformer)
                        {
                            //transformer is autotransformer, so SEA input is the same on input and output
                            this.ElectricalComponent.SystemEarthingArrangement.Value = myTransformer.PrimarySystemEarthingArrangement.Value;
                        }
                    }
                }
                else if (this.SecondTerminal.Id == theTerminal.Id)
                {
                    // SEA2-2
                    if (string.Compare(this.ElectricalComponent.SystemEarthingArrangement.Value, theTerminal.SEA.ToString(), StringComparison.Ordinal) != 0)
                    {
                        this.ElectricalComponent.SystemEarthingArrangement.Value = theTerminal.SEA.ToString();
                    }
                }
                else
                {
                    // the terminal is unknown
                    throw new InvalidNetworkException("Network.Topology.Terminals.Error.NotComponentTerminal", ElectricalTopologyExceptionDictionaryAccessor.Instance);
                }
            }

            // propagate the SEA on our second terminal
            if (string.Compare(this.ElectricalComponent.SystemEarthingArrangement.Value, this.SecondTerminal.SEA.ToString(), StringComparison.Ordinal) != 0)
            {
                // Enum.Parse throws if the stored string is not a member name of
                // SystemEarthingArrangementEnumeration. The name comparison is also
                // case-sensitive.
                this.SecondTerminal.SEA = (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.SystemEarthingArrangement.Value);
                toReturn.Add(this.SecondTerminal);
            }

            return toReturn;
        }

        /// <summary>
        /// Triggers the source current propagation
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="theTerminal">The terminal that triggers the propagation</param>
        /// <returns>The modified terminal list</returns>
        protected override List<Terminal> DoPropagateSourceCurrent(Guid theExploitationModeId, Terminal theTerminal)
        {
            // The dictionary lookup throws when the mode id has no exploitation component. The
            // null fallback in DoPropagateSourceCurrentAfterSizing is only reached when a caller
            // passes null explicitly.
            ExploitationElectricalNetworkComponent transformer = this.ExploitationElectricalComponentDictionary[theExploitationModeId];

            return this.DoPropagateSourceCurrentAfterSizing(theExploitationModeId, transformer);
        }

        private List<Terminal> DoPropagateSourceCurrentAfterSizing(Guid theExploitationModeId, ExploitationElectricalNetworkComponent theExploitationElectricalNetworkComponent)
        {
            List<Terminal> toReturn = new List<Terminal>();

            if (theExploitationElectricalNetworkComponent == null)
            {
                // The "as" cast gives null when the stored component is not an
                // ExploitationNetLVLVPowerTransformer. Reading ThreePhasesSourceCurrent below
                // would then throw.
                theExploitationElectricalNetworkComponent = this.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetLVLVPowerTransformer;
            }

            foreach (Terminal terminal in this.AllTerminals.Values)
            {
                // this will propagate to the first terminal
                if (terminal.Type == TerminalType.Output && terminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                {
                    bool isModified = false;
                    ExploitationTerminal exploitationTerminal = terminal.ExploitationTerminalDictionary[theExploitationModeId];

                    if (terminal.ConnectedConnection != null)
                    {
                        if (exploitationTerminal.ThreePhasesSourceCurrent != theExploitationElectricalNetworkComponent.ThreePhasesSourceCurrent)
                        {
                            exploitationTerminal.ThreePhasesSourceCurrent = theExploitationElectricalNetworkComponent.ThreePhasesSourceCurrent;
                            isModified = true;
                        }
                    }
                    // reset the terminal if it is not connected
                    else if (exploitationTerminal.ThreePhasesSourceCurrent != ThreePhasesCurrent.Zero)
                    {
                        exploitationTerminal.ThreePhasesSourceCurrent = ThreePhasesCurrent.Zero;
                        isModified = true;
                    }

                    if (isModified)
                    {
                        toReturn.Add(terminal);
                    }
                }
            }

            return toReturn;
        }

        /// <summary>
        /// Triggers the power demand propagation
        /// </summary>
        /// <param name="theExploitationModeId">The exploitation mode id</param>
        /// <param name="theTerminal">The terminal that triggers the propagation</param>
        /// <returns>The modified terminal list</returns>
        protected override List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, Terminal theTerminal)
        {
            // The "as" cast gives null when the component is of a different type.
            // CalculatePowerDemand would then throw a NullReferenceException.
            ExploitationNetLVLVPowerTransformer transformer = this.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetLVLVPowerTransformer;
            // The power demand is calculated first. ChooseCurrentSolution can then pick a solution
            // from the new demand, and only after that are the upstream values evaluated and
            // written to the inputs.
            transformer.CalculatePowerDemand();

            //try to update v and I value
            if (this.ChooseCurrentSolution != null)//ChooseCurrentSolution is null for explotation elements.
            {
                this.ChooseCurrentSolution(this.ElectricalComponent);
            }

            // Calls the private overload with isAfterSizing set to false. Both the public and
            // private overloads share this name and are told apart by their parameter types.
            return this.DoPropagatePowerDemand(theExploitationModeId, false);
        }

        private List<Terminal> DoPropagatePowerDemand(Guid theExploitationModeId, bool isAfterSizing)
        {
            List<Terminal> toReturn = new List<Terminal>();
            ExploitationNetLVLVPowerTransformer transformer = this.ExploitationElectricalComponentDictionary[theExploitationModeId] as ExploitationNetLVLVPowerTransformer;
            transformer.EvaluatePowerDemandToPropagate(isAfterSizing);

            foreach (Terminal terminal in this.AllTerminals.Values)
            {
                // this will propagate to the first terminal
                if (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.MultiNetSources)
                {
                    if (terminal.ExploitationTerminalDictionary.ContainsKey(theExploitationModeId))
                    {
                        bool isModified = false;
                        ExploitationTerminal exploitationTerminal = terminal.ExploitationTerminalDictionary[theExploitationModeId];

                        if (terminal.ConnectedConnection != null)
                        {
                            // Each upstream value is compared before it is assigned, so that
                            // isModified is true only for a real change. An unchanged terminal is
                            // therefore not propagated again, unless it belongs to a busbar.
                            if (exploitationTerminal.ThreePhaseElectricalPowerDemand != transformer.UpstreamThreePhasePower)
                            {
                                exploitationTerminal.ThreePhaseElectricalPowerDemand = transformer.UpstreamThreePhasePower;
                                isModified = true;
                            }

                            if (exploitationTerminal.ThreePhaseElectricalMotorPowerDemand != transformer.UpstreamThreePhaseMotorPower)
                            {
                                exploitationTerminal.ThreePhaseElectricalMotorPowerDemand = transformer.UpstreamThreePhaseMotorPower;
                                isModified = true;
                            }

                            if (exploitationTerminal.ComponentCount != transformer.ComponentCount.Value)
                            {
                                exploitationTerminal.ComponentCount = transformer.ComponentCount.Value;
                                isModified = true;
                            }

                            if (exploitationTerminal.Thdi3 != transformer.Thdi3.Value)
                            {
                                exploitationTerminal.Thdi3 = transformer.Thdi3.Value;
                                isModified = true;
                            }

                            if (exploitationTerminal.ThreePhasesCurrentDemand != transformer.UpstreamThreePhaseCurrent)
                            {
                                exploitationTerminal.ThreePhasesCurrentDemand = transformer.UpstreamThreePhaseCurrent;
                                isModified = true;
                            }

                            if (exploitationTerminal.ThreePhasesCurrentDemandWithKu != transformer.UpstreamThreePhaseCurrentWithKu)
                            {
                                exploitationTerminal.ThreePhasesCurrentDemandWithKu = transformer.UpstreamThreePhaseCurrentWithKu;
                                isModified = true;
                            }
                        }
                        else
                        {
                            // reset the terminal if it is not connected
                            if (exploitationTerminal.ThreePhaseElectricalPowerDemand != ThreePhasesElectricalPower.Zero)
                            {
                                exploitationTerminal.ThreePhaseElectricalPowerDemand = ThreePhasesElectricalPower.Zero;
                            }

                            if (exploitationTerminal.ComponentCount != 1)
                            {
                                exploitationTerminal.ComponentCount = 1;
                            }
                        }

                        // bind the the downstream component number
                        if (isModified || terminal.OwnerComponent is NetBusbar)
                        {
                            toReturn.Add(terminal);

                            // This covers components that are not an IComponentCountSource. Their
                            // ComponentCount follows the maximum count, and it is written only
                            // when it differs, so that no change notification is raised without a
                            // reason.
                            if (!(this.ElectricalComponent is IComponentCountSource))
                            {                                
                                //For component not having a componentCount EDMH section depending
                                //on the this.electricalComponent. Hence update this.electricalComponent
                                //must be done only when the componentCount is updated.
                                int newComponentCount = this.MaximumComponentCount;
                                if(this.ElectricalComponent.ComponentCount.Value != newComponentCount)
                                {
                                    this.ElectricalComponent.ComponentCount.Value = newComponentCount;
                                }                                
                            }
                        }
                    }
                }
            }

            return toReturn;
        }        
        #endregion

        #region Sizing management
        /// <summary>
        /// Get the transformer sizing result or set the lvlv transformer sizing result
        /// </summary>
        public LVLVTransformerSizingResult SizingResult
        {
            get
            {
                return base.SizingResult as LVLVTransformerSizingResult;
            }
            set
            {
                base.SizingResult = value;
            }
        }

        /// <summary>
        /// Creates a new sizing result
        /// </summary>
        /// <returns>The new created transformer sizing result</returns>
        public override ComponentSizingResult CreateNewSizingResult()
        {
            return new LVLVTransformerSizingResult();
        }

        /// <summary>
        /// Updates properties with sizing result
        /// </summary>
        protected override void UpdateComponentPropertiesContainingSizingResult()
        {
            PowerTransformer electricalPowerTransformer = this.ElectricalComponent;
            // The "as" cast gives null when CurrentSolution is not an LVLVTransformerSolution. The
            // first read of the solution would then throw.
            LVLVTransformerSolution transformerSolution = this.CurrentSolution as LVLVTransformerSolution;

            // Coherence mode is turned off while all the sized values are written, and turned back
            // on afterwards. This stops the properties from recalculating one another while only
            // some of them are set. Any exception before EnableCoheranceMode leaves coherence mode
            // off.
            electricalPowerTransformer.DisableCoheranceMode();

            // Set Sized values
            electricalPowerTransformer.Insulation.SizedValue = transformerSolution.Insulation;
            electricalPowerTransformer.Sr.SizedValue = transformerSolution.Sr;
            electricalPowerTransformer.Frequency.SizedValue = transformerSolution.Frequency;
            electricalPowerTransformer.LossesType.SizedValue = transformerSolution.LossesType;
            electricalPowerTransformer.Vr.SizedValue = transformerSolution.Vr;
            electricalPowerTransformer.VrInput.SizedValue = transformerSolution.VrInput;
            // Empty connection strings are turned into null. The null check below then marks the
            // connection as not applicable, instead of showing an empty choice.
            electricalPowerTransformer.ConnectionInput.SizedValue = string.IsNullOrEmpty(transformerSolution.ConnectionInputSolution) ? null : transformerSolution.ConnectionInputSolution;
            electricalPowerTransformer.ConnectionOutput.SizedValue = string.IsNullOrEmpty(transformerSolution.ConnectionOutputSolution) ? null : transformerSolution.ConnectionOutputSolution;
            electricalPowerTransformer.Ukr.SizedValue = transformerSolution.UkrT;
            electricalPowerTransformer.Pr.SizedValue = transformerSolution.PkrT;
            // The no-load output voltage is truncated toward zero into an integer property. For
            // example, 410.9 becomes 410.
            electricalPowerTransformer.VrOutputNoLoad.SizedValue = (int)transformerSolution.UrOutputNoLoad;
            electricalPowerTransformer.Qr.SizedValue = transformerSolution.Qtr0;

            electricalPowerTransformer.EnableCoheranceMode();

            if (electricalPowerTransformer.ConnectionInput.SizedValue == null)
            {
                electricalPowerTransformer.ConnectionInput.IsApplicable = false;
            }
            else if(!electricalPowerTransformer.IsAlternateResult)//When alternative result is displayed, user cannot choose connection type.
            {
                electricalPowerTransformer.ConnectionInput.IsApplicable = true;
            }

            // A locked connection keeps the user's choice. Otherwise it follows the sized value,
            // but only when that sized value exists.
            if (!electricalPowerTransformer.ConnectionInput.IsLocked && electricalPowerTransformer.ConnectionInput.SizedValue != null)
            {
                electricalPowerTransformer.ConnectionInput.Value = electricalPowerTransformer.ConnectionInput.SizedValue;
            }

            if (electricalPowerTransformer.ConnectionOutput.SizedValue == null)
            {
                electricalPowerTransformer.ConnectionOutput.IsApplicable = false;
            }
            else if(!electricalPowerTransformer.IsAlternateResult)//When alternative result is displayed, user cannot choose connection type.
            {
                electricalPowerTransformer.ConnectionOutput.IsApplicable = true;
            }

            if (!electricalPowerTransformer.ConnectionOutput.IsLocked && electricalPowerTransformer.ConnectionOutput.SizedValue != null)
            {
                electricalPowerTransformer.ConnectionOutput.Value = electricalPowerTransformer.ConnectionOutput.SizedValue;
            }

            // Assign properties if they are unlocked : 
            if (!electricalPowerTransformer.Sr.IsLocked)
            {
                electricalPowerTransformer.Sr.Value = transformerSolution.Sr;
            }

            // Pr, Ukr, Uit0 and VrOutputNoLoad are not overwritten while an alternate result is
            // displayed. Sr and Qr are still applied, as long as they are unlocked.
            if (!electricalPowerTransformer.Pr.IsLocked && !electricalPowerTransformer.IsAlternateResult)//When alternative result is displayed, user cannot change the Pr.
            {
                electricalPowerTransformer.Pr.Value = transformerSolution.PkrT;
            }

            if (!electricalPowerTransformer.Ukr.IsLocked && !electricalPowerTransformer.IsAlternateResult)//When alternative result is displayed, user cannot change the Ukr.
            {
                electricalPowerTransformer.Ukr.Value = transformerSolution.UkrT;
            }

            if (!electricalPowerTransformer.Qr.IsLocked)
            {
                electricalPowerTransformer.Qr.Value = transformerSolution.Qtr0;
            }

            if (!electricalPowerTransformer.Uit0.IsLocked && !electricalPowerTransformer.IsAlternateResult)//When alternative result is displayed, user cannot change the i0.
            {
                electricalPowerTransformer.Uit0.Value = transformerSolution.Uit0;
            }

            if (!electricalPowerTransformer.VrOutputNoLoad.IsLocked && !electricalPowerTransformer.IsAlternateResult)//When alternative result is displayed, user cannot change the VrOutputNoLoad.
            {
                // The authorized values are narrowed to the single sized no-load voltage, and that
                // value is selected.
                electricalPowerTransformer.VrOutputNoLoad.UpdateAuthorizedValues(new List<int>() { (int)transformerSolution.UrOutputNoLoad }, (int)transformerSolution.UrOutputNoLoad);
            }

            // This is the same assignment as the unlocked-Sr step above. At this point Sr.Value
            // gets the sized Sr again, after the other properties have been set.
            if (!electricalPowerTransformer.Sr.IsLocked)
            {
                electricalPowerTransformer.Sr.Value = transformerSolution.Sr;
            }

            // R1 and X1 are sized and applied only when CoherenceMode is exactly "Method3",
            // compared ordinally and with case sensitivity.
            if (string.Compare(electricalPowerTransformer.CoherenceMode.Value, "Method3", StringComparison.Ordinal) == 0)
            {
                electricalPowerTransformer.X1.SizedValue = transformerSolution.X1;
                electricalPowerTransformer.R1.SizedValue = transformerSolution.R1;

                if (!electricalPowerTransformer.X1.IsLocked)
                {
                    electricalPowerTransformer.X1.Value = transformerSolution.X1;
                }

                if (!electricalPowerTransformer.R1.IsLocked)
                {
                    electricalPowerTransformer.R1.Value = transformerSolution.R1;
                }

                // Keep original factory VrOutputNoLoad, but display it with the after-sizing Vr
                electricalPowerTransformer.VrOutputNoLoad.Value = (int)(ElectricalResourcesFactory.Instance.RetrieveMValue() * electricalPowerTransformer.Vr.Value);
            }

            // The shown result reads the Ukr written above.
            ManageNewSizingResultSolution();
        }
        #endregion

        #region Display management
        /// <summary>
        /// Displayed result has changed
        /// </summary>
        public void AlternativeResultPropertyChanged()
        {
            // Nothing happens until a displayed result exists. This also means IsSizingResultValid
            // is left unchanged in that case.
            if (this.DisplayedResult != null) //if displayed Result is init.
            {
                // Update editable and applicable status of properties.
                this.ElectricalComponent.Range.IsApplicable = !this.ElectricalComponent.IsAlternateResult;
                this.ElectricalComponent.Insulation.IsApplicable = !this.ElectricalComponent.IsAlternateResult;
                this.ElectricalComponent.LossesType.IsApplicable = !this.ElectricalComponent.IsAlternateResult;
                this.ElectricalComponent.ConnectionInput.IsApplicable = !this.ElectricalComponent.IsAlternateResult;
                this.ElectricalComponent.ConnectionOutput.IsApplicable = !this.ElectricalComponent.IsAlternateResult;
                this.ElectricalComponent.UpdateSrValueList();

                // Sized values are written back only for the main result. An alternate result
                // changes what is displayed, but not the component's sizing.
                if(!this.ElectricalComponent.IsAlternateResult)//alternative result does not change sizing results.
                {
                    this.UpdateComponentPropertiesContainingSizingResult();
                }

                //because displayed result has changed
                this.OwnerElectricalNetwork.IsSizingResultValid = false;
            }
        }

        /// <summary>
        /// Creates the display result
        /// </summary>
        /// <returns>The created display result</returns>
        protected override DisplayResult CreateDisplayResult()
        {
            LVLVTransformerDisplayResult dr = DisplayResultFactory.Instance.CreateLVLVTransformerDisplayResult();
            // Alternate results are always enabled for this transformer's display.
            dr.IsAlternateResultEnabled = true;
            return dr;
        }
        #endregion
    }
}
