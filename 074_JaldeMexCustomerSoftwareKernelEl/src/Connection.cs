namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.LoadTools;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.PhaseConnection;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// A connection is where the two components are in connection. This connection has 2 terminals (one for each component).
    /// The connection object will aggregate the two terminals objects.
    /// One terminal will be the terminalTo and another one will be the terminalFrom.
    /// </summary>
    [Serializable]
    public class Connection : IIdentifiable, IHasElectricalProperty, IDeserializationCallback
    {
        #region Fields and contructors

        /// <summary>
        /// A dictionary containing the terminals of the connection.
        /// </summary>
        private TerminalDictionary terminalList = new TerminalDictionary();

        /// <summary>
        /// Id of the connection
        /// </summary>
        private Guid connectionId;

        /// <summary>
        /// Owner Electrical Network.
        /// </summary>
        private ElectricalNetwork ownerNetwork;

        /// <summary>
        /// phase connection property
        /// </summary>
        private StringCollectionElectricalProperty phaseConnection;

        /// <summary>
        /// Phase connection before last modification
        /// </summary>
        private PhaseConnectionEnumeration previousPhaseConnection;

        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class.
        /// </summary>
        public Connection()
        {
            // the id of the element
            this.connectionId = Guid.NewGuid();

            // Create an ElectricalProperty
            AbstractAssemblyResources resources = ElectricalTopologyResources.Instance;
            // The key name identifies the resource entry, and the instance name identifies the
            // property on its container. Both are looked up by string, so renaming either breaks
            // the link.
            this.phaseConnection = new StringCollectionElectricalProperty(
                resources, //// the assembly resource
                "CON.ATT.PhasesConnection", //// its KEY name
                this.GetType(), // The owner type of the property
                this, //// The property container
                "PhasesConnection"); //// the instance name

            // Subscribing here means every later assignment of PhaseConnectionAsEnum, including
            // defaults set by SetPhaseConnectionValuesAccordingToTerminals, runs the change
            // handler.
            this.phaseConnection.ValueChanged += this.phaseConnection_ValueChanged;

            // By default, we need to update Authorized values so no need to subscribe to diagram alteration.
            // We also need to update the property visibility : during setDefaultValues property is visible and not applicable
            // so that Authorized values are updated.
            this.phaseConnection.IsApplicable = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Connection"/> class with specific terminals.
        /// </summary>
        /// <param name="terminalFrom">The terminal from.</param>
        /// <param name="terminalTo">The terminal to.</param>
        public Connection(Terminal terminalFrom, Terminal terminalTo)
            : this()
        {
            this.Connect(terminalFrom, terminalTo);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the owner electrical network.
        /// </summary>
        /// <value>The owner electrical network.</value>
        public ElectricalNetwork OwnerElectricalNetwork
        {
            get
            {
                return this.ownerNetwork;
            }

            set
            {
                this.ownerNetwork = value;
            }
        }

        /// <summary>
        /// Gets the connected component.
        /// </summary>
        /// <value>The connected component.</value>
        public string ConnectedComponent
        {
            get
            {
                // The text is the input component's displayed name, or "null" when there is no
                // output component.
                if (this.NetworkComponentOutput != null)
                {
                    string upStreamComponent = this.NetworkComponentOutput.Name.DisplayedValue + "|";
                    string downStreamComponent = this.NetworkComponentInput != null ? this.NetworkComponentInput.ToString() : null;
                    if (downStreamComponent != null)
                    {
                        return this.NetworkComponentInput.Name.DisplayedValue;
                    }

                    return "null";
                }

                return "null";
            }
        }

        /// <summary>
        /// A [Read-only] property that gets the terminal with the coupler type in a copuler object side
        /// </summary>
        /// <returns>Terminal object</returns>
        public Terminal CouplerTerminal
        {
            get
            {
                foreach (Terminal terminal in this.terminalList.Values)
                {
                    if (terminal.Type == TerminalType.Coupler)
                    {
                        return terminal;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// A [Read-only] property that gets the terminal with the Input type in a copuler object side
        /// </summary>
        /// <returns>Terminal object</returns>
        public Terminal InputTerminal
        {
            get
            {
                foreach (Terminal terminal in this.terminalList.Values)
                {
                    // Coupler terminals count as input here and as output in
                    // NetworkComponentOutput. A coupler-to-coupler connection returns whichever
                    // coupler comes first in the dictionary.
                    if (terminal.Type == TerminalType.Input || (terminal.Type == TerminalType.Coupler) || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        return terminal;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// A [Read-only] property that gets the terminal with the output type in a copuler object side
        /// </summary>
        /// <returns>Terminal object</returns>
        public Terminal OutputTerminal
        {
            get
            {
                foreach (Terminal terminal in this.terminalList.Values)
                {
                    if (terminal.Type == TerminalType.Output)
                    {
                        return terminal;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// A [Read-only] property that gets the network component object when the terminal type is in type
        /// </summary>
        /// <returns>E NE</returns>
        public ElectricalNetworkComponent NetworkComponentInput
        {
            get
            {
                foreach (Terminal terminal in this.terminalList.Values)
                {
                    if (terminal.Type == TerminalType.Input || (terminal.Type == TerminalType.Coupler) || terminal.Type == TerminalType.DirectUpsInput)
                    {
                        return terminal.OwnerComponent;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// A [Read-only] property that gets the network component object when the terminal type is in type
        /// </summary>
        /// <returns>E NE</returns>
        public ElectricalNetworkComponent NetworkComponentOutput
        {
            get
            {
                foreach (Terminal terminal in this.terminalList.Values)
                {
                    // A Coupler terminal also qualifies as output, so the same terminal can be
                    // both input and output.
                    if (terminal.Type == TerminalType.Output || terminal.Type == TerminalType.Coupler)
                    {
                        return terminal.OwnerComponent;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// Gets the terminal list.
        /// </summary>
        /// <value>The terminal list.</value>
        public TerminalDictionary TerminalList
        {
            get
            {
                return this.terminalList;
            }
        }

        /// <summary>
        /// A [Read-only] property that gets the unique id of the connection
        /// </summary>
        /// <returns>E T</returns>
        public Guid Id
        {
            get
            {
                return this.connectionId;
            }
        }

        /// <summary>
        /// A method that gets the <see cref="Terminal"/> by its identifier.
        /// </summary>
        /// <param name="id">The id of the terminal</param>
        /// <returns>The <see cref="Terminal"/></returns>
        public Terminal GetTerminal(Guid id)
        {
            // The dictionary indexer is used, so an unknown id throws rather than returning null.
            return this.terminalList[id];
        }

        /// <summary>
        /// A method that find the opposite terminal  to a given one
        /// </summary>
        /// <param name="terminalValue">The terminal value</param>
        /// <returns>The <see cref="Terminal"/>The opposite terminal</returns>
        public Terminal FindOppositeTerminal(Terminal terminalValue)
        {
            if (this.terminalList != null)
            {
                foreach (Terminal t in this.terminalList.Values)
                {
                    // Returns the first terminal whose id differs. This is null when the list is
                    // empty or holds only the given terminal.
                    if (t.Id != terminalValue.Id)
                    {
                        return t;
                    }
                }

                return null;
            }

            return null;
        }

        /// <summary>
        /// A method that connects the electrical components
        /// </summary>
        /// <param name="terminalFrom">Sets the terminal from</param>
        /// <param name="terminalTo">Sets the terminal to</param>
        public void Connect(Terminal terminalFrom, Terminal terminalTo)
        {
            // Check of terminalTo is null or if the component does not exists
            // such case happend when we are modifying terminal directly.
            if (terminalTo.OwnerComponent.Name == null)
            {
                return;
            }

            // Check of terminalFrom is null or if the component does not exists
            // such case happend when we are modifying terminal directly.
            if (terminalFrom.OwnerComponent.Name == null)
            {
                return;
            }

            // Both terminals on the same component are rejected. Rejection happens before anything
            // is added, so the connection is left unchanged.
            if (terminalFrom.OwnerComponent == terminalTo.OwnerComponent)
            {
                throw new InvalidConnectionException("Network.Topology.Terminals.Error.SameNetworkTerminals", ElectricalTopologyExceptionDictionaryAccessor.Instance);
            }

            // Equal types are rejected except Coupler, because two coupler terminals may face each
            // other.
            if (terminalFrom.Type == terminalTo.Type && terminalFrom.Type != TerminalType.Coupler)
            {
                throw new InvalidConnectionException("Network.Topology.Terminals.Error.SameTerminalTypes", ElectricalTopologyExceptionDictionaryAccessor.Instance);
            }

            // The dictionary is keyed by terminal id. Adding a terminal already present throws, as
            // does connecting one terminal to itself.
            this.terminalList.Add(terminalFrom.Id, terminalFrom);
            this.terminalList.Add(terminalTo.Id, terminalTo);

            // Back references are set only after both adds succeed.
            terminalFrom.ConnectedConnection = this;
            terminalTo.ConnectedConnection = this;

            // An Unknown terminal takes the type opposite to its partner. This happens after the
            // type checks, so two Unknown terminals are also rejected as same type.
            if (terminalFrom.Type == TerminalType.Unknown)
            {
                terminalFrom.InverseTerminalType(terminalTo);
            }

            if (terminalTo.Type == TerminalType.Unknown)
            {
                terminalTo.InverseTerminalType(terminalFrom);
            }
        }

        /// <summary>
        /// A method that disconnects the current connection
        /// </summary>
        public void Disconnect()
        {
            // Back references are cleared before the list is emptied. Otherwise the terminals
            // would keep pointing at this connection.
            foreach (Terminal terminalObject in this.terminalList.Values)
            {
                terminalObject.ConnectedConnection = null;
            }

            this.terminalList.Clear();
        }

        /// <summary>
        /// A method that disconnect
        /// </summary>
        /// <param name="group">Sets the contextual owner group</param>
        public void Disconnect(ConnectionsGroup group)
        {
            // The network is cast to ConnectionsGroup, so the owner network must derive from it or
            // the cast throws.
            if (group.OwnerElectricalNetwork != null)
            {
                group.OwnerElectricalNetwork.Remove(this);
            }

            group.Remove(this);
            // Group removal happens first, then terminal detachment.
            this.Disconnect();
        }

        #endregion

        #region Public event, Serialization methods

        /// <summary>
        /// We build the object graph for the deserialzation of the object
        /// </summary>
        /// <param name="sender">an object that represents the sender.</param>
        public void OnDeserialization(object sender)
        {
            // Update phase connection property
            this.phaseConnection.AssemblyResources = ElectricalTopologyResources.Instance;
        }

        #endregion

        /// <summary>
        /// This method allow to modify the Id of a connection
        /// </summary>
        public void ResetId()
        {
            // Only the id changes. Terminals and the phase property keep their state.
            this.connectionId = Guid.NewGuid();
        }

        /// <summary>
        /// A Method that propagates current in phases
        /// </summary>
        /// <param name="currentToPropagate">Current to propagate.</param>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        /// <returns>ThreePhaseCurrent the current</returns>
        internal ThreePhasesCurrent PropagateCurrentThroughtPhases(ThreePhasesCurrent currentToPropagate, Guid? theExploitationModeId)
        {
            // The property holds a string that is parsed on every read. A value outside the
            // enumeration makes Enum.Parse throw before the switch is reached.
            switch (this.PhaseConnectionAsEnum)
            {
                case PhaseConnectionEnumeration.All:
                    {
                        return currentToPropagate;
                    }

                // Single-phase mapping: the total of all three downstream phases is carried on
                // phase 1 alone. For example, (1, 2, 3) becomes (6, 0, 0) upstream.
                case PhaseConnectionEnumeration.Ph1:
                    {
                        ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(currentToPropagate.CurrentPhase2 + currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, 0, 0);
                        return upStreamCurrent;
                    }

                case PhaseConnectionEnumeration.Ph2:
                    {
                        ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(0, currentToPropagate.CurrentPhase2 + currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, 0);
                        return upStreamCurrent;
                    }

                case PhaseConnectionEnumeration.Ph3:
                    {
                        ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(0, 0, currentToPropagate.CurrentPhase2 + currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3);
                        return upStreamCurrent;
                    }

                // Two-phase mapping: phase 3 current is folded onto phase 1 and phase 3 upstream
                // stays zero. For example, a downstream current of (1, 2, 3) becomes (4, 2, 0)
                // upstream.
                case PhaseConnectionEnumeration.Ph12:
                    {
                        ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, currentToPropagate.CurrentPhase2, 0);
                        return upStreamCurrent;
                    }

                // For this value phase 1 and phase 3 are summed onto phase 2, and phase 2 moves to
                // phase 3. For example, (1, 2, 3) becomes (0, 4, 2) upstream.
                case PhaseConnectionEnumeration.Ph31:
                    {
                        ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(0, currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, currentToPropagate.CurrentPhase2);
                        return upStreamCurrent;
                    }

                // For this value phase 1 and phase 3 are summed onto phase 1, and phase 2 moves to
                // phase 3. For example, (1, 2, 3) becomes (4, 0, 2) upstream.
                case PhaseConnectionEnumeration.Ph23:
                    {
                        ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, 0, currentToPropagate.CurrentPhase2);
                        return upStreamCurrent;
                    }

                // Auto mode picks the phase from the demand of the output side component in the
                // requested exploitation mode. If no entry matches the identifier, including when
                // the identifier is null, the current passes through unchanged.
                case PhaseConnectionEnumeration.Auto:
                    {
                        // OutputTerminal and InputTerminal must both exist here, or this throws a
                        // NullReferenceException.
                        foreach (var expCompItem in this.OutputTerminal.OwnerComponent.ExploitationElectricalComponentDictionary)
                        {
                            Guid expId = expCompItem.Key;
                            if (theExploitationModeId == expId)
                            {
                                return this.PropagateCurrentInAuto(expCompItem.Value.ThreePhaseElectricalPowerDemand, this.InputTerminal.Polarity, currentToPropagate);
                            }
                        }

                        return currentToPropagate;
                    }

                // Every enumeration value must have its own case; any unhandled value throws.
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Resets the phase connection.
        /// </summary>
        public void ResetPhaseConnection()
        {
            // Both polarity values must be names of PolarityEnumeration, or Enum.Parse throws.
            // Both network components must be present.
            string outputValue = this.NetworkComponentOutput.ElectricalComponent.Polarity.Value;
            string inputValue = this.NetworkComponentInput.ElectricalComponent.Polarity.Value;
            PolarityEnumeration input = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), inputValue);
            PolarityEnumeration output = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), outputValue);
            // The authorized values and the default are computed from the input polarity only.
            // Assigning the default also fires the change handler.
            this.SetPhaseConnectionValuesAccordingToTerminals(input);
            // The output polarity is passed as the first argument and the input polarity as the
            // second.
            this.PhaseConnection.IsApplicable = IsPhaseConnectionApplicable(output, input);
            PhaseConnectionEnumeration phase;
            // The phase is pushed to every component of a load block on either side, the same way
            // the change handler does.
            if (Enum.TryParse(this.PhaseConnection.Value, out phase))
            {
                if (this.NetworkComponentOutput.OwnerFunctionalBlock is LoadBlock)
                {
                    this.UpdatePhaseConnectionForFunctionalBlock(this.NetworkComponentOutput, phase);
                }

                if (this.NetworkComponentInput.OwnerFunctionalBlock is LoadBlock)
                {
                    this.UpdatePhaseConnectionForFunctionalBlock(this.NetworkComponentInput, phase);
                }
            }
        }

        /// <summary>
        /// determines if phase connection is applicable or not
        /// </summary>
        /// <param name="inputPolarity">input component polarity</param>
        /// <param name="outputPolarity">output component polarity</param>
        /// <returns>true if applicable</returns>
        private static bool IsPhaseConnectionApplicable(PolarityEnumeration inputPolarity, PolarityEnumeration outputPolarity)
        {
            // Applicable only when the first polarity has three phases and the second two or one,
            // or when the first has two phases and the second one. Undefined, one phase and any
            // other value give false.
            switch (inputPolarity)
            {
                case PolarityEnumeration.Undefined:
                    return false;
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.ThreePhasesNeutral:
                    return outputPolarity == PolarityEnumeration.TwoPhases || LoadToolsMethods.GetPhaseNumber(outputPolarity) == 1;
                case PolarityEnumeration.TwoPhases:
                    return LoadToolsMethods.GetPhaseNumber(outputPolarity) == 1;
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    return false;
            }

            return false;
        }

        /// <summary>
        /// Sets the phase connection values according to terminals.
        /// </summary>
        /// <param name="upStreamPolarity">The up stream polarity.</param>
        internal void SetPhaseConnectionValuesAccordingToTerminals(PolarityEnumeration upStreamPolarity)
        {
            List<string> authorize = new List<string>();
            PhaseConnectionEnumeration defaultValue = PhaseConnectionEnumeration.All;
            // Authorized values by polarity: Undefined and three phases allow only All. Two phases
            // allow the three phase pairs, with Ph12 as the default. One phase allows the single
            // phases plus Auto, with Ph1 as the default. Any other value leaves the list empty
            // with All as the default.
            switch (upStreamPolarity)
            {
                case PolarityEnumeration.Undefined:
                case PolarityEnumeration.ThreePhasesNeutral:
                case PolarityEnumeration.ThreePhases:
                    {
                        defaultValue = PhaseConnectionEnumeration.All;
                        authorize.Add(PhaseConnectionEnumeration.All.ToString());
                        break;
                    }

                case PolarityEnumeration.TwoPhases:
                    {
                        defaultValue = PhaseConnectionEnumeration.Ph12;
                        authorize.Add(PhaseConnectionEnumeration.Ph12.ToString());
                        authorize.Add(PhaseConnectionEnumeration.Ph23.ToString());
                        authorize.Add(PhaseConnectionEnumeration.Ph31.ToString());
                        break;
                    }

                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    {
                        defaultValue = PhaseConnectionEnumeration.Ph1;
                        authorize.Add(PhaseConnectionEnumeration.Ph1.ToString());
                        authorize.Add(PhaseConnectionEnumeration.Ph2.ToString());
                        authorize.Add(PhaseConnectionEnumeration.Ph3.ToString());
                        authorize.Add(PhaseConnectionEnumeration.Auto.ToString());
                        break;
                    }
            }

            // The authorized list is updated before the value is assigned, so the default is
            // already allowed when it is set.
            this.PhaseConnection.UpdateAuthorizedValues(authorize, defaultValue.ToString());
            this.PhaseConnectionAsEnum = defaultValue;
        }

        /// <summary>
        /// subscribe to phase connection modified event
        /// </summary>
        internal void SubsribeToEvent()
        {
            // The handler is removed before it is added, so repeated calls leave exactly one
            // subscription and avoid double notifications. This includes calls made after
            // deserialization.
            this.phaseConnection.ValueChanged -= this.phaseConnection_ValueChanged;
            this.phaseConnection.ValueChanged += this.phaseConnection_ValueChanged;
        }

        /// <summary>
        /// Gets or sets the phase connection property.
        /// </summary>
        /// <value>The phase connection.</value>
        public StringCollectionElectricalProperty PhaseConnection
        {
            get
            {
                return this.phaseConnection;
            }

            protected set
            {
                this.phaseConnection = value;
            }
        }

        /// <summary>
        /// value of the phase connection in enum 
        /// </summary>
        public PhaseConnectionEnumeration PhaseConnectionAsEnum
        {
            get
            {
                return (PhaseConnectionEnumeration)Enum.Parse(typeof(PhaseConnectionEnumeration), this.PhaseConnection.Value);
            }

            set
            {
                this.PhaseConnection.Value = value.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has electrical property.
        /// </summary>
        /// <value><c>true</c> if this instance has electrical property; otherwise, <c>false</c>.</value>
        public bool HasElectricalProperty
        {
            // Always true, so this object is always treated as carrying electrical properties.
            get { return true; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is test value must be done in each property during coherence check].
        /// </summary>
        /// <value>
        ///   Always <c>false</c>; the setter is ignored.
        /// </value>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get
            {
                return false;
            }

            set
            {
            }
        }

        /// <summary>
        /// A Method used to delete all the atttached events to the current object (cleaning memory purpose)
        /// </summary>
        public void CleanAllEvents()
        {
            // Removes attached handlers, including PhasesConnectionChanged subscribers, through
            // the helper.
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        /// <summary>
        /// Handles the ValueChanged event of the phaseConnection control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void phaseConnection_ValueChanged(object sender, EventArgs e)
        {
            // The event is raised only on a real change. previousPhaseConnection is then updated,
            // so IsPreviousPhaseConnectionAuto can see the value from before the last change.
            if (this.previousPhaseConnection != this.PhaseConnectionAsEnum)
            {
                this.OnPhaseConnectionChanged();
            }

            // This must run after the comparison above. Otherwise the change would never be
            // detected.
            this.previousPhaseConnection = this.PhaseConnectionAsEnum;
            PhaseConnectionEnumeration phase;
            // TryParse keeps an unparsable value from throwing. When it fails, the load components
            // are left untouched.
            if (Enum.TryParse(this.PhaseConnection.Value, out phase))
            {
                // NetworkComponentOutput and NetworkComponentInput are dereferenced without a null
                // check. This handler therefore assumes both terminals are connected.
                if (this.NetworkComponentOutput.OwnerFunctionalBlock is LoadBlock)
                {
                    this.UpdatePhaseConnectionForFunctionalBlock(this.NetworkComponentOutput, phase);
                }

                if (this.NetworkComponentInput.OwnerFunctionalBlock is LoadBlock)
                {
                    this.UpdatePhaseConnectionForFunctionalBlock(this.NetworkComponentInput, phase);
                }
            }
        }

        /// <summary>
        /// updates phase connection of component whose functional block is a load
        /// </summary>
        /// <param name="electricalNetworkComponent">the component</param>
        /// <param name="phase">phase</param>
        private void UpdatePhaseConnectionForFunctionalBlock(ElectricalNetworkComponent electricalNetworkComponent, PhaseConnectionEnumeration phase)
        {
            // A component with no functional block is skipped silently.
            if (electricalNetworkComponent == null || electricalNetworkComponent.OwnerFunctionalBlock == null)
            {
                return;
            }

            // Every component of the block gets the same phase, not only the component on this
            // connection.
            var electricalComponents = electricalNetworkComponent.OwnerFunctionalBlock.SortedElectricalComponents();
            foreach (ElectricalNetworkComponent elecComponent in electricalComponents)
            {
                elecComponent.PhaseConnection = phase;
            }
        }

        /// <summary>
        /// Raised when phase connection has been modified
        /// </summary>
        public event EventHandler<PhasesConnectionChangedEventArg> PhasesConnectionChanged;

        /// <summary>
        /// Raises the <see cref="PhasesConnectionChanged" /> event.
        /// </summary>
        private void OnPhaseConnectionChanged()
        {
            if (this.PhasesConnectionChanged != null)
            {
                this.PhasesConnectionChanged(this, new PhasesConnectionChangedEventArg(this));
            }
        }

        /// <summary>
        /// A method that gets the first terminal corresponding to the passed terminal type
        /// </summary>
        /// <param name="terminalType">Sets the type of terminal</param>
        /// <returns>The <see cref="Terminal"/>The terminal with the type expected</returns>
        public Terminal GetFirstTerminal(TerminalType terminalType)
        {
            foreach (Terminal terminal in this.terminalList.Values)
            {
                if (terminal.Type == terminalType)
                {
                    return terminal;
                }
            }

            return null;
        }

        /// <summary>
        /// A Method that propagates the power through thought phases
        /// </summary>
        /// <param name="powerToPropagate">Power to propagate.</param>
        /// <param name="theExploitationModeId">The exploitation mode identifier.</param>
        /// <returns>ThreePhaseElectricalPower the power.</returns>
        public ThreePhasesElectricalPower PropagatePowerThroughtPhases(ThreePhasesElectricalPower powerToPropagate, Guid? theExploitationModeId)
        {
            // Phase mapping must stay identical to PropagateCurrentThroughtPhases, so current and
            // power agree on every phase.
            switch (this.PhaseConnectionAsEnum)
            {
                case PhaseConnectionEnumeration.All:
                    {
                        return powerToPropagate;
                    }

                case PhaseConnectionEnumeration.Ph1:
                    {
                        ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(powerToPropagate.ElectricalPowerPhase2 + powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, ElectricalPower.Zero, ElectricalPower.Zero);
                        return upStreamState;
                    }

                case PhaseConnectionEnumeration.Ph2:
                    {
                        ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(ElectricalPower.Zero, powerToPropagate.ElectricalPowerPhase2 + powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, ElectricalPower.Zero);
                        return upStreamState;
                    }

                case PhaseConnectionEnumeration.Ph3:
                    {
                        ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(ElectricalPower.Zero, ElectricalPower.Zero, powerToPropagate.ElectricalPowerPhase2 + powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3);
                        return upStreamState;
                    }

                case PhaseConnectionEnumeration.Ph12:
                    {
                        ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, powerToPropagate.ElectricalPowerPhase2, ElectricalPower.Zero);
                        return upStreamState;
                    }

                case PhaseConnectionEnumeration.Ph31:
                    {
                        ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(ElectricalPower.Zero, powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, powerToPropagate.ElectricalPowerPhase2);
                        return upStreamState;
                    }

                case PhaseConnectionEnumeration.Ph23:
                    {
                        ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, ElectricalPower.Zero, powerToPropagate.ElectricalPowerPhase2);
                        return upStreamState;
                    }

                // Uses the same lookup as the current propagation. With no matching exploitation
                // mode the power passes through unchanged.
                case PhaseConnectionEnumeration.Auto:
                    {
                        foreach (var expCompItem in this.OutputTerminal.OwnerComponent.ExploitationElectricalComponentDictionary)
                        {
                            Guid expId = expCompItem.Key;
                            if (theExploitationModeId == expId)
                            {
                                return this.PropagatePowerInAuto(expCompItem.Value.ThreePhaseElectricalPowerDemand, this.InputTerminal.Polarity, powerToPropagate);
                            }
                        }

                        return powerToPropagate;
                    }

                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// determines if previous phase connection or current phase connection is auto
        /// </summary>
        /// <returns>true if auto</returns>
        public bool IsPreviousPhaseConnectionAuto()
        {
            // True if either the value before the last change or the current value is Auto, so
            // callers can detect leaving Auto as well as entering it.
            return this.previousPhaseConnection == PhaseConnectionEnumeration.Auto || this.PhaseConnectionAsEnum == PhaseConnectionEnumeration.Auto;
        }

        /// <summary>
        /// Propagates the current in auto mode.
        /// </summary>
        /// <param name="sourcePower">The source power.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="currentToPropagate">currentToPropagate</param>
        /// <returns>Electrical current propagate</returns>
        private ThreePhasesCurrent PropagateCurrentInAuto(ThreePhasesElectricalPower sourcePower, PolarityEnumeration polarity, ThreePhasesCurrent currentToPropagate)
        {
            // The least loaded phase is tested in order: phase 1, then phase 2, then phase 3 as
            // the fallback. On a tie the earlier phase is used if its flag reports it. For
            // example, (2, 5, 7) sends the whole sum to phase 1.
            if (sourcePower.Phase1HasLowestApparentPower)
            {
                // Only a one-phase input polarity collapses the current onto one phase. Any other
                // polarity falls through and returns the input unchanged.
                if (LoadToolsMethods.GetPhaseNumber(polarity) == 1)
                {
                    ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(currentToPropagate.CurrentPhase2 + currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, 0, 0);
                    return upStreamCurrent;
                }
            }
            else if (sourcePower.Phase2HasLowestApparentPower)
            {
                if (LoadToolsMethods.GetPhaseNumber(polarity) == 1)
                {
                    ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(0, currentToPropagate.CurrentPhase2 + currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3, 0);
                    return upStreamCurrent;
                }
            }
            else
            {
                if (LoadToolsMethods.GetPhaseNumber(polarity) == 1)
                {
                    ThreePhasesCurrent upStreamCurrent = new ThreePhasesCurrent(0, 0, currentToPropagate.CurrentPhase2 + currentToPropagate.CurrentPhase1 + currentToPropagate.CurrentPhase3);
                    return upStreamCurrent;
                }
            }

            return currentToPropagate;
        }

        /// <summary>
        /// Propagates the power in auto mode.
        /// </summary>
        /// <param name="sourcePower">The source power.</param>
        /// <param name="polarity">The polarity.</param>
        /// <param name="powerToPropagate">powerToPropagate</param>
        /// <returns>Electrical power propagate</returns>
        private ThreePhasesElectricalPower PropagatePowerInAuto(ThreePhasesElectricalPower sourcePower, PolarityEnumeration polarity, ThreePhasesElectricalPower powerToPropagate)
        {
            // Follows the same phase order and polarity rule as PropagateCurrentInAuto, so current
            // and power always land on the same phase.
            if (sourcePower.Phase1HasLowestApparentPower)
            {
                if (LoadToolsMethods.GetPhaseNumber(polarity) == 1)
                {
                    ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(powerToPropagate.ElectricalPowerPhase2 + powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, ElectricalPower.Zero, ElectricalPower.Zero);
                    return upStreamState;
                }
            }
            else if (sourcePower.Phase2HasLowestApparentPower)
            {
                if (LoadToolsMethods.GetPhaseNumber(polarity) == 1)
                {
                    ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(ElectricalPower.Zero, powerToPropagate.ElectricalPowerPhase2 + powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3, ElectricalPower.Zero);
                    return upStreamState;
                }
            }
            else
            {
                if (LoadToolsMethods.GetPhaseNumber(polarity) == 1)
                {
                    ThreePhasesElectricalPower upStreamState = new ThreePhasesElectricalPower(ElectricalPower.Zero, ElectricalPower.Zero, powerToPropagate.ElectricalPowerPhase2 + powerToPropagate.ElectricalPowerPhase1 + powerToPropagate.ElectricalPowerPhase3);
                    return upStreamState;
                }
            }

            return powerToPropagate;
        }

        /// <summary>
        /// define name of connection based on name of output and intput component
        /// </summary>
        public string Name
        {
            get
            {
                string upstreamComponentName = string.Empty;
                string downstreamComponentName = string.Empty;
                bool isInputAlreadyFound = false;
                bool isOutputAlreadyFound = false;

                foreach (var terminal in this.terminalList.Values)
                {
                    // Terminals with no owner or an unnamed owner are skipped, leaving that side
                    // as an empty string.
                    if (terminal.OwnerComponent != null && terminal.OwnerComponent.Name.Value != null)
                    {
                        // Each side takes only the first match. MultiNetSources and Coupler can
                        // fill either side, and the upstream side is checked first with continue,
                        // so one terminal never fills both.
                        if (!isInputAlreadyFound && (terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput
                                                  || terminal.Type == TerminalType.MultiNetSources || terminal.Type == TerminalType.Coupler))
                        {
                            upstreamComponentName = terminal.OwnerComponent.Name.Value;
                            isInputAlreadyFound = true;
                            continue;
                        }

                        if (!isOutputAlreadyFound && (terminal.Type == TerminalType.Output || terminal.Type == TerminalType.MultiNetSources || terminal.Type == TerminalType.Coupler))
                        {
                            downstreamComponentName = terminal.OwnerComponent.Name.Value;
                            isOutputAlreadyFound = true;
                        }
                    }
                }

                // The name always contains the separator. For example, "A" and "B" give "A|B", and
                // with no named terminals the name is just "|".
                return BuildConnexionName(upstreamComponentName, downstreamComponentName);
            }
        }

        /// <summary>
        /// Builds the name of the connexion.
        /// </summary>
        /// <param name="theUpstreamComponentName">Name of the upstream component.</param>
        /// <param name="theDownstreamComponentName">Name of the downstream component.</param>
        /// <returns>name of connection</returns>
        public static string BuildConnexionName(string theUpstreamComponentName, string theDownstreamComponentName)
        {
            // The char concatenates as text, not as a number, because a string is on the left.
            return theUpstreamComponentName + '|' + theDownstreamComponentName;
        }
    }
}
