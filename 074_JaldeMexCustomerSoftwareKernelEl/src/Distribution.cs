/*
 * Models a distribution node, either a busbar or a piece of switchgear, and keeps its terminal set
 * and its polarity consistent with the equipment it is linked to. Terminals live in AllTerminals
 * keyed by Id. Free terminals are reused or trimmed, and Disconnect drops every link before
 * emptying the set. Polarity is stored on the electrical component as a string with an IsLocked
 * flag. It is recomputed by folding the polarities of connected output feeders through two
 * combination tables, then pushed to incomer terminals and to downstream surge arrester blocks.
 * Further queries walk output connections to find surge arresters and BTS lighting loads.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Kernel.ElectricalEquipment;
    using Kernel.ElectricalResources;
    using Kernel.ElectricalTopology.FunctionalBlocks;
    using Kernel.ElectricalTopology.Propagation;
    using Kernel.ElectricalTopology.Utilities;
    using Kernel.Notifying;

    /// <summary>
    /// Electrical distribution components.
    /// This is an abstract class generalized for busbars (which have an arbitrary number of terminals) and
    /// switchgear (which have a fixed number of terminals).
    /// </summary>
    [Serializable]
    public abstract class Distribution : ElectricalNetworkComponent, IDistribution, IDynamicTerminalOwner
    {
        #region Public Methods

        /// <summary>
        /// Left to each subclass; nothing in this class calls it.
        /// </summary>
        public abstract bool IsPrimaryBusbar();

        #endregion Public Methods

        #region Constructors 

        /// <summary>
        /// Adds no state of its own; the component, the functional block and the component type all
        /// go to the base class.
        /// </summary>
        protected Distribution(ElectricalComponent electricalComponentItem, FunctionalBlock block, ElectricalNetworkComponentTypeEnumeration theElectricalNetworkComponentType)
            : base(electricalComponentItem, block, theElectricalNetworkComponentType)
        {
        }

        #endregion Constructors 

        #region Terminals management

        /// <summary>
        /// Creates a free terminal.
        /// If there exists an already created unconnected terminal, it will be retrieved to be returned.
        /// Otherwise a new terminal will be created to be returned.
        /// </summary>
        public Terminal CreateFreeTerminal()
        {
            // Look for an unconnected terminal
            var theOutput = GetUnconnectedTerminal();

            // If there is none
            if (theOutput == null)
            {
                // Create a terminal
                theOutput = this.CreateTerminal(TerminalType.Unknown);
            }

            // Reused and newly created terminals alike take the component's SEA, Vr and polarity
            // on every call, so a terminal left over from an earlier connection is brought back in
            // line. The stored strings go through Enum.Parse, which throws if a string names no
            // enum member.
            theOutput.SEA = ((SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.ElectricalComponent.SystemEarthingArrangement.Value));
            theOutput.Vr = this.ElectricalComponent.Vr.Value;
            theOutput.Polarity = ((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value));
            
            return theOutput;
        }

        /// <summary>
        /// Removes the free terminals
        /// </summary>
        public void RemoveUnusedTerminals()
        {
            // Get a terminal
            Terminal theFreeTerminal = this.GetUnconnectedTerminal();

            // If there is one
            while (theFreeTerminal != null)
            {
                // It's not attached to anything : deletes it. 
                this.AllTerminals.Remove(theFreeTerminal.Id);
                // The search restarts after each removal instead of iterating AllTerminals once,
                // so nothing is removed while the collection is being enumerated. The loop ends
                // when GetUnconnectedTerminal returns null, meaning every remaining terminal has a
                // connection. With k free terminals this makes k+1 scans.
                theFreeTerminal = this.GetUnconnectedTerminal();
            }
        }

        /// <summary>
        /// Retrieves an unconnected terminal.
        /// </summary> 
        /// <returns>An unconnected terminal on the distribution</returns>
        private Terminal GetUnconnectedTerminal()
        {
            // For each terminal
            foreach (var terminal in this.AllTerminals.Values)
            {
                // A terminal counts as free only when it has no connection; its previous Type is
                // ignored.
                if (terminal.ConnectedConnection == null)
                {
                    // Side effect: the returned terminal is reset to Unknown, so
                    // CreateFreeTerminal hands back a reused terminal in the same state as a
                    // freshly created Unknown one. Only the first free terminal in enumeration
                    // order is touched.
                    terminal.Type = TerminalType.Unknown;
                    return terminal;
                }
            }

            // Null when the set is empty or every terminal is connected; both callers treat null
            // as none left.
            return null;
        }

        #endregion Terminals management

        #region Public Methods

        /// <summary>
        /// Disconnect the distribution from network
        /// </summary>
        public void Disconnect()
        {
            // For each terminal
            foreach (Terminal terminal in this.AllTerminals.Values)
            {
                // If terminal has one or more connections
                if (terminal.ConnectedConnection != null)
                {
                    // Disconnect connections from active terminal
                    terminal.ConnectedConnection.Disconnect();
                }
            }

            // Remove all terminals
            this.AllTerminals.Clear();
        }

        #endregion Public Methods

        #region Public Properties

        /// <summary>
        /// Get the first incoming connection of the Busbar or switchgear
        /// </summary>
        /// 
        public ElectricalNetworkComponent FirstIncomer
        {
            // Scans in AllTerminals enumeration order and stops at the first match, so with
            // several incomers the result depends on that order.
            get
            {
                foreach (var terminal in this.AllTerminals.Values)
                {
                    // Only connected terminals typed Unknown or DirectUpsInput are taken as
                    // incomers here.
                    if (((terminal.Type == TerminalType.Unknown) || (terminal.Type == TerminalType.DirectUpsInput))
                        && terminal.ConnectedConnection != null)
                    {
                        // The result is the component the connection records as its
                        // NetworkComponentOutput, not this distribution.
                        return terminal.ConnectedConnection.NetworkComponentOutput;
                    }
                }

                // Null when no terminal qualifies, including a distribution with no terminals at
                // all.
                return null;
            }
        }

        /// <summary>
        /// Gets the outgoing connection number, which corresponds to the number of active terminals(having a feeder connected).
        /// </summary>
        public int FeederNumber
        {
            // Counts by Type alone, without checking ConnectedConnection, so an Output terminal
            // with no connection is still counted. Example: three Output terminals and one Unknown
            // incomer give 3.
            get
            {
                int count = 0;

                foreach (var terminal in this.AllTerminals.Values)
                {
                    if (terminal.Type == TerminalType.Output)
                        count++;
                }

                return count;
            }
        }

        #endregion Public Properties

        #region Public Methods

        /// <summary>
        /// Base subscriptions are made first, then this class listens to the Polarity property.
        /// UnsubscribeToElectricalComponentEvent removes the same handler, so calls should be
        /// paired; otherwise the handler runs once per extra subscription on each change.
        /// </summary>
        public override void SubscribeToElectricalComponentEvent()
        {
            base.SubscribeToElectricalComponentEvent();
            this.ElectricalComponent.Polarity.PropertyChanged += this.Polarity_PropertyChanged;
        }

        public override void UnsubscribeToElectricalComponentEvent()
        {
            base.UnsubscribeToElectricalComponentEvent();
            // Removing a handler that was never added is a no-op for a C# event, so an unpaired
            // unsubscribe does not throw.
            this.ElectricalComponent.Polarity.PropertyChanged -= this.Polarity_PropertyChanged;
        }

        /// <summary>
        /// Reacts to two property changes of the polarity property: the release of its lock and a
        /// change of its value.
        /// </summary>
        private void Polarity_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the transition to unlocked recomputes polarity, so a locked value is kept until
            // the lock is released. The sender is cast with as, so it must be an
            // ElectricalProperty for the IsLocked read to succeed.
            if (e.PropertyName == "IsLocked" && !(sender as Kernel.ElectricalEquipment.ElectricalProperties.ElectricalProperty).IsLocked)
            {
                this.CalculatePolarity();
            }

            // Any Value change reaching this handler is pushed to the surge arrester blocks fed
            // from the output terminals.
            if (e.PropertyName == "Value")
            {
                this.PropagatePolarityToSurgeArrester();
            }
        }

        #endregion Public Methods

        #region Protected methods

        /// <summary>
        /// Recomputes the component polarity first, then walks every terminal. Surge arrester
        /// blocks across a connection are realigned and propagated into, and incomer, source and
        /// coupler-linked terminals take the new polarity. Returns only the terminals whose
        /// polarity was rewritten, and an empty list when there is no electrical component.
        /// </summary>
        protected override List<Terminal> DoPropagatePolarity(Terminal theTerminal)
        {
            List<Terminal> terminalsWithPolarityChanged = new List<Terminal>();

            if (this.ElectricalComponent != null)
            {
                this.CalculatePolarity();

                // For each terminal
                foreach (var terminal in this.AllTerminals.Values)
                {
                    // Reset for each terminal so that a coupler found on one terminal does not
                    // carry over to the next.
                    bool hasCouplerConnected = false;

                    // if the terminal is connected
                    if (terminal.ConnectedConnection != null)
                    {
                        // get the opposite terminal
                        var oppositeTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);

                        // if the opposite terminal exits and is a coupler
                        if (oppositeTerminal != null && oppositeTerminal.Type == TerminalType.Coupler)
                        {
                            // for each exploitation terminal of the coupler
                            foreach (var explotationTerminal in oppositeTerminal.ExploitationTerminalDictionary.Values)
                            {
                                // if the exploitationTerminal is configured as output
                                if(explotationTerminal.CouplerTypePhase1 == CouplerTypeEnumeration.CouplerOutput ||
                                   explotationTerminal.CouplerTypePhase2 == CouplerTypeEnumeration.CouplerOutput ||
                                   explotationTerminal.CouplerTypePhase3 == CouplerTypeEnumeration.CouplerOutput)
                                {
                                    // break the loop
                                    hasCouplerConnected = true;
                                    // Leaves only the loop over exploitation terminals; one
                                    // output-configured phase on any of the three is enough to
                                    // mark the coupler.
                                    break;
                                }
                            }
                        }

                        // An Unknown-typed opposite terminal whose owner block is a
                        // SurgeArresterBlock is treated as a surge arrester hanging off this
                        // distribution.
                        if (oppositeTerminal != null && oppositeTerminal.Type == TerminalType.Unknown)//if the opposite terminal is SA
                        {
                            if (oppositeTerminal.OwnerFunctionalBlock is SurgeArresterBlock
                                && oppositeTerminal.Polarity != ((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value)))//then if link has a SA, configuration of the surge arrester must change accordingly to the bus
                            {
                                oppositeTerminal.Polarity = ((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value));
                                // for cascade propagation of surger arrester
                                var fb = oppositeTerminal.OwnerFunctionalBlock;
                                // The last component in the block's sorted order receives the
                                // polarity. SortedElectricalComponents is called twice, so both
                                // calls must return the same ordering, and the block must hold at
                                // least one component.
                                var component = fb.SortedElectricalComponents()[fb.SortedElectricalComponents().Count - 1];
                                component.ElectricalComponent.Polarity.Value = this.ElectricalComponent.Polarity.Value;
                                foreach (var electricalTerminal in component.AllTerminals.Values)
                                {
                                    if (electricalTerminal.Type == TerminalType.Unknown)
                                    {
                                        foreach (var pair in electricalTerminal.ExploitationTerminalDictionary)
                                        {
                                            // Starts a power demand propagation inside that
                                            // component, once per exploitation terminal key of
                                            // each of its Unknown-typed terminals, so the
                                            // component is recalculated with its new polarity.
                                            Propagate.DoPropagateInsideComponent(this.OwnerElectricalNetwork, pair.Key, PropagationTypeEnumeration.PowerDemandPropagation, component); 
                                        }

                                    }
                                }

                            }
                        }
                    }

                    // if terminal is an incomer or a source, or is linked to a coupler output, and its polarity differs
                    if (((terminal.Type == TerminalType.Input || terminal.Type == TerminalType.DirectUpsInput || terminal.Type == TerminalType.MultiNetSources)
                        || hasCouplerConnected) && terminal.Polarity != ((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value)))
                    {
                        // Only incomer and source terminals (Input, DirectUpsInput,
                        // MultiNetSources) or terminals linked to a coupler output take the
                        // component polarity. Output terminals are left as they are because they
                        // are the inputs to GetCurrentPolarity.
                        terminal.Polarity = ((PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value));

                        // Only actual changes are reported; terminals already at the component
                        // polarity are left out of the result.
                        terminalsWithPolarityChanged.Add(terminal);                        
                    }
                } 
            }

            // Empty when no terminal needed rewriting.
            return terminalsWithPolarityChanged;
        }

        /// <summary>
        /// Recomputes the component polarity from its output feeders and writes it back only if it
        /// changed.
        /// </summary>
        private void CalculatePolarity()
        {
            // The stored polarity is a string. Parsing it gives the value to compare against and,
            // when the polarity is locked, the starting point for the locked table.
            var oldComponentPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value);

            // Couplers are included here because withoutCoupler is false.
            var newComponentPolarity = this.GetCurrentPolarity(oldComponentPolarity, false);

            if (oldComponentPolarity != newComponentPolarity)
            {
                // A locked polarity that the feeders force to change is unlocked, and a message
                // naming the component is sent. Example: a lock on TwoPhases with feeders OnePhase
                // then ThreePhases gives TwoPhases after the first feeder and ThreePhases after
                // the second. The lock is dropped and the value becomes ThreePhases.
                if (this.ElectricalComponent.Polarity.IsLocked)
                {
                    this.ElectricalComponent.Polarity.WriteIsLockedValue(false);
                    IMessageLocalizer dictionary = ElectricalTopologyResources.Instance.Dictionary;
                    LocalizedMessage message = new LocalizedMessage("Message.Propagation.LockedPolarityChanged", dictionary, new INotifyingParameter[] { this.Name });
                    MessagesNotifier.Instance.Notify(MessageBehavior.Mbi, message);
                }

                // Written as the enum name, the form that Enum.Parse reads back elsewhere in this
                // class.
                this.ElectricalComponent.Polarity.Value = newComponentPolarity.ToString();

                // Only busbar components also have the owning network told of the Value change.
                if (this.ElectricalComponent is Kernel.ElectricalEquipment.Busbar)
                {
                    this.OwnerElectricalNetwork.SendElectricalComponentPolarityPropertyChanged(this.ElectricalComponent.Polarity, "Value");
                }
            }
        }

        /// <summary>
        /// Folds polarity over the qualifying output terminals in AllTerminals order. A terminal
        /// qualifies when it is connected, typed Output, and the block owning the connection's
        /// input terminal is not CBSurgeArresterBlockType, so surge arrester branches never drive
        /// this polarity. Passing withoutCoupler as true also skips outputs whose opposite terminal
        /// is a coupler.
        /// </summary>
        protected PolarityEnumeration GetCurrentPolarity(PolarityEnumeration oldComponentPolarity, bool withoutCoupler)
        {
            // With no qualifying outputs this seed is the result: the enum's zero value when
            // unlocked, and the stored value when locked.
            PolarityEnumeration newComponentPolarity = 0;

            if (this.ElectricalComponent.Polarity.IsLocked)
            {
                newComponentPolarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.ElectricalComponent.Polarity.Value);
            }

            // variables to identify the first output
            bool isFirstOutput = true;

            // for each terminal
            foreach (var terminal in this.AllTerminals.Values)
            {
                // Unlike DoPropagatePolarity, any coupler-typed opposite terminal counts here,
                // however its exploitation terminals are configured.
                bool hasCouplerConnected = false;

                // if the terminal is connected
                if (terminal.ConnectedConnection != null)
                {
                    // get the other terminal
                    var oppositeTerminal = terminal.ConnectedConnection.FindOppositeTerminal(terminal);

                    // if the opposite terminal exits and is a coupler
                    if (oppositeTerminal != null && oppositeTerminal.Type == TerminalType.Coupler)
                    {
                        // hasCouplerConnected is true
                        hasCouplerConnected = true;
                    }
                }

                // if the ConnectedConnection is not null 
                // (the level functional block is not CBSurgeArresterBlockType only if the GetCurrentPolarity is the new one so if the component is a SA 
                // and the Terminal.type is = Output)
                // for the SA the GetPropagationCurrentPolarity
                if (terminal.ConnectedConnection != null && terminal.ConnectedConnection.InputTerminal.OwnerFunctionalBlock.BlockType != FunctionalBlockTypeEnumeration.CBSurgeArresterBlockType
                    && terminal.Type == TerminalType.Output)
                {
                    // A terminal is excluded only when it is coupler-linked and withoutCoupler is
                    // true.
                    if (!hasCouplerConnected || !withoutCoupler)
                    {
                        // For the first output
                        if (isFirstOutput)
                        {
                            if (this.ElectricalComponent.Polarity.IsLocked)
                            {
                                // The first locked step starts from oldComponentPolarity rather
                                // than from the seed. CalculatePolarity passes the stored value
                                // for both, so the two agree there.
                                newComponentPolarity = GetPolarityWithComponentPolarityLocked(oldComponentPolarity, terminal.Polarity);
                            }
                            else
                            {
                                // Combining the first feeder with itself is not always identity.
                                // OnePhase and ThreePhases stay as they are, but a lone TwoPhases
                                // feeder yields ThreePhases and a lone OnePhaseNeutral feeder
                                // yields ThreePhasesNeutral.
                                newComponentPolarity = GetPolarityFromTwoOutput(terminal.Polarity, terminal.Polarity);
                            }

                            // From here on, each later output is combined with the running result.
                            isFirstOutput = false;
                        }
                        else if (this.ElectricalComponent.Polarity.IsLocked)
                        {
                            // Each later feeder is combined against the running result, not the
                            // original lock. Example: a lock on OnePhaseNeutral with feeders
                            // OnePhase then TwoPhases stays OnePhaseNeutral after the first, then
                            // becomes ThreePhases.
                            newComponentPolarity = GetPolarityWithComponentPolarityLocked(newComponentPolarity, terminal.Polarity);
                        }
                        else
                        {
                            // For other outputs
                            newComponentPolarity = GetPolarityFromTwoOutput(newComponentPolarity, terminal.Polarity);
                        }
                    }
                }
            }

            return newComponentPolarity;
        }

        /// <summary>
        /// A symmetric table: ThreePhasesNeutral or OnePhaseNeutral on either side gives
        /// ThreePhasesNeutral; otherwise OnePhase only when both are OnePhase; every other mix of
        /// OnePhase, TwoPhases and ThreePhases gives ThreePhases, including TwoPhases with TwoPhases.
        /// Any other value (Undefined) gives OnePhase.
        /// </summary>
        public static PolarityEnumeration GetPolarityFromTwoOutput(PolarityEnumeration output1, PolarityEnumeration output2)
        {
            // Example of folding three feeders, OnePhase, OnePhase and TwoPhases: OnePhase with
            // OnePhase stays OnePhase, then OnePhase with TwoPhases gives ThreePhases.
            switch (output1)
            {
                case PolarityEnumeration.OnePhase:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.OnePhase;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.OnePhaseNeutral:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.TwoPhases:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.ThreePhases:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                default:
                    return PolarityEnumeration.OnePhase;
            }
        }
        
        /// <summary>
        /// The first argument is the locked value and wins more often than in
        /// GetPolarityFromTwoOutput, so this table is not symmetric. A locked OnePhaseNeutral stays
        /// against OnePhase or OnePhaseNeutral, and a locked TwoPhases stays against OnePhase or
        /// TwoPhases. ThreePhasesNeutral still dominates, and any ThreePhases feeder still yields
        /// ThreePhases, which makes CalculatePolarity drop the lock and notify.
        /// </summary>
        private static PolarityEnumeration GetPolarityWithComponentPolarityLocked(PolarityEnumeration lockedPolarity, PolarityEnumeration output2)
        {
            // Argument order matters here. A locked TwoPhases meeting OnePhaseNeutral gives
            // ThreePhasesNeutral, while a locked OnePhaseNeutral meeting TwoPhases gives
            // ThreePhases.
            switch (lockedPolarity)
            {
                case PolarityEnumeration.OnePhase:

                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.OnePhase;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }
                    break;
                case PolarityEnumeration.OnePhaseNeutral:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.OnePhaseNeutral;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.OnePhaseNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.TwoPhases:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.TwoPhases;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.TwoPhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.ThreePhases:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhases;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                case PolarityEnumeration.ThreePhasesNeutral:
                    switch (output2)
                    {
                        case PolarityEnumeration.OnePhase:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.OnePhaseNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.TwoPhases:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.ThreePhases:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        case PolarityEnumeration.ThreePhasesNeutral:
                            return PolarityEnumeration.ThreePhasesNeutral;
                        default:
                            return PolarityEnumeration.OnePhase;
                    }

                    break;
                default:
                    // An Undefined or any other locked value yields OnePhase whatever the feeder
                    // is.
                    return PolarityEnumeration.OnePhase;
            }
        }

        #endregion Protected methods

        #region Private Methods

        /// <summary>
        /// Check if equipment has surge arrester connected 
        /// </summary>
        public virtual bool HasSurgeArresterConnectedDownstream()
        {
            // Returns true at the first connected Output terminal whose downstream block is a
            // SurgeArresterBlock. The method is virtual, so a subclass can replace the test.
            foreach (var outputs in this.AllTerminals.Values)
            {
                if (outputs.Type == TerminalType.Output)
                {
                    if (outputs.ConnectedConnection != null)
                    {
                        // Tests the block owning the component behind the connection's input
                        // terminal.
                        if (outputs.ConnectedConnection.InputTerminal.OwnerComponent.OwnerFunctionalBlock is SurgeArresterBlock)
                        {
                            return true;
                        }
                    }
                }
            }

            // Also false when there are no Output terminals at all.
            return false;
        }

        /// <summary>
        /// Check if equipment has bts lighting connected 
        /// </summary>
        public bool HasBtsLightingAttachedDownStream()
        {
            // Looks two hops down each connected output: first for an InterconnectionBlock, then
            // for whatever that block's SecondTerminal connects to, which must be a NetBtsLighting
            // component.
            foreach (var outputs in this.AllTerminals.Values)
            {
                if (outputs.Type == TerminalType.Output)
                {
                    if (outputs.ConnectedConnection != null)
                    {
                        // The SecondTerminal connection is null-checked before its component type
                        // is read, so an interconnection with an open second side is skipped.
                        if (outputs.ConnectedConnection.InputTerminal.OwnerComponent.OwnerFunctionalBlock is InterconnectionBlock &&
                            (outputs.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as InterconnectionBlock).SecondTerminal.ConnectedConnection != null &&
                            (outputs.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as InterconnectionBlock).SecondTerminal.ConnectedConnection.NetworkComponentInput.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBtsLighting)
                        {
                            // Stops at the first output that reaches BTS lighting.
                            return true;
                        }
                    }
                }
            }

            // False when no output reaches such a component.
            return false;
        }

        /// <summary>
        /// Copies this component's polarity to both the first LV switchgear item and the surge item
        /// of each SurgeArresterBlock fed from a connected output terminal. The switchgear item
        /// gets PolarityAsEnum turned back into a name, and the surge item gets the raw stored
        /// string.
        /// </summary>
        private void PropagatePolarityToSurgeArrester()
        {
            foreach (Terminal terminal in this.AllTerminals.Values)
            {
                // Only Output terminals are visited here. DoPropagatePolarity handles arresters
                // across any terminal whose opposite side is typed Unknown.
                if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null
                    && terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock is SurgeArresterBlock
                    && ElectricalComponent != null)
                {
                    ((terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as SurgeArresterBlock).FirstLVSwitchgearItem.ElectricalComponent.Polarity).Value = this.ElectricalComponent.PolarityAsEnum.ToString();
                    ((terminal.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as SurgeArresterBlock).SurgeItem.ElectricalComponent.Polarity).Value = this.ElectricalComponent.Polarity.Value;
                }
            }
        }        

        /// <summary>
        /// True only when, across all BTS lighting branches reached as in
        /// HasBtsLightingAttachedDownStream, at least one cable length exceeds 10 and at least one
        /// load is sensitive to over-voltage.
        /// </summary>
        public bool IsBtsLightingLoadSensitiveToOverVoltage()
        {
            // Once set, neither flag is ever reset, so the two conditions may be met by different
            // branches.
            bool cableLengthSufisant = false;
            bool isBtsLightingLoadSensitiveToOverVoltage = false;

            foreach (var outputs in this.AllTerminals.Values)
            {
                if (outputs.Type == TerminalType.Output && outputs.ConnectedConnection != null
                    && outputs.ConnectedConnection.InputTerminal.OwnerComponent.OwnerFunctionalBlock is InterconnectionBlock && (outputs.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as InterconnectionBlock).SecondTerminal.ConnectedConnection != null && (outputs.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as InterconnectionBlock).SecondTerminal.ConnectedConnection.NetworkComponentInput.ElectricalNetworkComponentType == ElectricalNetworkComponentTypeEnumeration.NetBtsLighting)
                {
                    // Iterates the terminals of the BTS lighting component itself.
                    foreach (var terminal in (outputs.ConnectedConnection.NetworkComponentInput.OwnerFunctionalBlock as InterconnectionBlock).SecondTerminal.ConnectedConnection.NetworkComponentInput.AllTerminals.Values)
                    {
                        if (terminal.Type == TerminalType.Unknown && terminal.ConnectedConnection != null)
                        {
                            // For a connected Unknown-typed terminal, the length comes from the
                            // block of the connection's NetworkComponentOutput. The comparison is
                            // strict, so a length of 12 sets the flag and a length of exactly 10
                            // does not.
                            if (terminal.ConnectedConnection.NetworkComponentOutput.OwnerFunctionalBlock.GetDistributionComponentLength() > 10)
                            {
                                cableLengthSufisant = true;
                            }
                        }

                        else if (terminal.Type == TerminalType.Output && terminal.ConnectedConnection != null)
                        {
                            // Follows the chain three connections down from the lighting output,
                            // each time through the input terminal's ConnectedConnection. The
                            // block at the end is kept only if it is a LoadBlock; any other block
                            // type leaves loadblock null and is ignored.
                            LoadBlock loadblock = terminal.ConnectedConnection.InputTerminal.ConnectedConnection.InputTerminal.ConnectedConnection.InputTerminal.OwnerFunctionalBlock as LoadBlock;

                            if (loadblock != null && loadblock.LoadItem.ElectricalLoadItem.OverVoltageSensitivity.Value)
                            {
                                isBtsLightingLoadSensitiveToOverVoltage = true;
                            }
                        }
                    }
                }
            }

            // Example: one branch with length 12 and no sensitive load, and another with length 5
            // and a sensitive load, together return true.
            return cableLengthSufisant && isBtsLightingLoadSensitiveToOverVoltage;
        }

        #endregion Private Methods
    }
}
