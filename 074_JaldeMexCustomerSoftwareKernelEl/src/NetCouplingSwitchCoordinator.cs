using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Collections;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.FunctionalBlocks;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// This coordinates the switches around one coupling point. It blocks closing a breaker when
    /// more than one closed supply would feed the coupled network, and it keeps all breakers of a
    /// coupler in the same state per exploitation mode.
    /// </summary>
    [Serializable]
    public class NetCouplingSwitchCoordinator : ISwitchCoordinator, ISwitchCoordinated, IExploitationModeSwitchComponent, IIdentifiable
    {
        #region Attributes

        /// <summary>
        /// The list of identifier of each exploitation mode
        /// </summary>
        private Collection<Guid> exploitationModeIdentifiers;

        /// <summary>
        /// The general parent switch which is in general the aggregator of all others switches and which it must coordinate
        /// </summary>
        private ISwitchCoordinator parentSwitchCoordinator;

        /// <summary>
        /// The general root switch which is in general the aggregator of which rely all other switches
        /// </summary>
        private ISwitchCoordinator rootSwitchCoordinator;

        /// <summary>
        /// List of non aggregated switches that this switch coordinate
        /// </summary>
        private List<ISwitchCoordinated> switchCoordinatedToCoordinate;

        /// <summary>
        /// Dictionary
        /// </summary>
        private Dictionary<ICouplable, List<ISwitchCoordinated>> switchCoordinatedToCoordinateByCouplable;

        /// <summary>
        /// This maps each coupler of the coupling to the one or two switches on its terminals. It
        /// is rebuilt by UpdateCoordinatedSwitch.
        /// </summary>
        private Dictionary<ICoupler, List<ISwitchCoordinated>> switchCoordinatedToCoordinateByCoupler;

        /// <summary>
        /// The dictionary containing the exploitation mode component attached to this component
        /// </summary>
        private ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent> exploitationElectricalComponentDictionary;

        /// <summary>
        /// A reference on the FunctionalBlock owning this component
        /// </summary>
        private NetCoupling netcoupling;

        /// <summary>
        /// Flag used to prevent be reentrant
        /// </summary>
        [NonSerialized]
        private bool isSwitchIsChangingFromHere;

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="netcoupling">The owner netcoupling</param>
        public NetCouplingSwitchCoordinator(NetCoupling netcoupling)
        {
            exploitationElectricalComponentDictionary = new ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent>();

            exploitationModeIdentifiers = new Collection<Guid>();

            switchCoordinatedToCoordinate = new List<ISwitchCoordinated>();

            switchCoordinatedToCoordinateByCouplable = new Dictionary<ICouplable, List<ISwitchCoordinated>>();

            switchCoordinatedToCoordinateByCoupler = new Dictionary<ICoupler, List<ISwitchCoordinated>>();

            // The coordinator is its own root until a caller sets another one, and it starts with
            // no parent.
            rootSwitchCoordinator = this;
            parentSwitchCoordinator = null;

            this.netcoupling = netcoupling;
        }

        #endregion

        #region ISwitchCoordinator Members

        /// <summary>
        /// Get the collection of identifier of each exploitation mode
        /// </summary>
        public Collection<Guid> ExploitationModeIdentifiers
        {
            get
            {
                return exploitationModeIdentifiers;
            }
        }

        /// <summary>
        /// The event raised when the state of this switch change
        /// </summary>
        public event EventHandler<ExploitationModeCancelValueChangeEventArgs> SwitchStateChanging;

        /// <summary>
        /// Gets the general parent switch which is in general the aggregator of all others switches and which it must coordinate
        /// </summary>
        public ISwitchCoordinator ParentSwitchCoordinator
        {
            get
            {
                return parentSwitchCoordinator;
            }
            set
            {
                parentSwitchCoordinator = value;
            }
        }

        /// <summary>
        /// Gets if this switch close is coordinated by the rootSwitchCoordinator that is in general the aggregation switch
        /// </summary>
        public bool CoordinateByRootCoordinatorOnly
        {
            get
            {
                // This is always true, so closing is coordinated through the root only.
                return true;
            }
        }

        /// <summary>
        /// Gets the general root switch which is in general the aggregator of which rely all other switches
        /// </summary>
        public ISwitchCoordinator RootSwitchCoordinator
        {
            get
            {
                return rootSwitchCoordinator;
            }
            set
            {
                rootSwitchCoordinator = value;
            }
        }

        /// <summary>
        /// The coupling counts as closed in a mode when one of the switches it coordinates is closed.
        /// </summary>
        public bool IsClosed(Guid exploitationModeId)
        {
            return this.SwitchCoordinatedToCoordinate.Any(switchCoordinated => switchCoordinated.IsClosed(exploitationModeId));
        }

        /// <summary>
        /// Sets the switch close state for a given exploitation mode.
        /// </summary>
        /// <param name="exploitationModeId">Exploitation mode on which to set the close state</param>
        /// <param name="closeState">The close state to define.</param>
        public void SetCloseStateClose(Guid exploitationModeId, bool closeState)
        {
            // The parameters are not read. The event always carries null values and Guid.Empty.
            if (SwitchStateChanging != null)
            {
                SwitchStateChanging(this, new ExploitationModeCancelValueChangeEventArgs(null, null, Guid.Empty));
            }
        }

        /// <summary>
        /// Get the dictionary of exploitationModeComponent used in the switch coordinated
        /// </summary>
        public ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent> ExploitationElectricalComponentDictionary
        {
            get
            {
                return exploitationElectricalComponentDictionary;
            }
        }

        #endregion

        #region IIdentifiable Members

        /// <summary>
        /// Get the NetCoupling id
        /// </summary>
        public Guid Id
        {
            // Every instance reports Guid.Empty, so this id cannot tell couplings apart.
            get
            {
                // ID is not used for coupler
                return Guid.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Update the coordinated switch when couplable or coupler change in the grid
        /// You must call this method each time a conection or a coupler is created or deleted in the grid
        /// </summary>
        /// <param name="currentConnection">the current connection between Input and Output of a coupler or a source block connected to a coupling</param>
        public void UpdateCoordinatedSwitch(Connection currentConnection = null)
        {
            ISwitchCoordinated upstreamSwitchCoordinated = null;
            if (currentConnection != null)
            {
                // Get upstream block
                if (currentConnection.NetworkComponentOutput.OwnerFunctionalBlock is SourceBlock)
                {
                    upstreamSwitchCoordinated = currentConnection.NetworkComponentOutput.OwnerFunctionalBlock.DownstreamISwitchCoordinated;
                }
                else if (currentConnection.NetworkComponentInput.OwnerFunctionalBlock is CouplerBlock)
                {
                    upstreamSwitchCoordinated = currentConnection.NetworkComponentOutput.OwnerFunctionalBlock.DownstreamISwitchCoordinated;
                }
            }

            // Remove all switch 
            foreach (ISwitchCoordinated switchCoordinated in switchCoordinatedToCoordinate.ToList())
            {
                if (switchCoordinated.ParentSwitchCoordinator != null)
                {
                    // The parent of each switch is released from this coordinator before the
                    // switch is dropped. The loops below set it back for switches that are still
                    // attached.
                    switchCoordinated.ParentSwitchCoordinator.PrioritaryCoordinator = null;
                }
                RemoveSwitchCoordinated(switchCoordinated);
            }

            // Both maps are rebuilt from scratch below, so clearing them here avoids duplicate-key
            // errors on Add.
            switchCoordinatedToCoordinateByCouplable.Clear();
            switchCoordinatedToCoordinateByCoupler.Clear();

            // We coordinate all switch attached to each couplable input terminal on this coupling
            foreach (ICouplable couplable in netcoupling.Couplables.Values)
            {
                switchCoordinatedToCoordinateByCouplable.Add(couplable, new List<ISwitchCoordinated>());
                foreach (Terminal terminal in couplable.AllTerminals.Values)
                {
                    // Only input terminals that have a connection are looked at. The switch is
                    // taken from the component on the opposite end.
                    if ((terminal.Type == TerminalType.Input) && (terminal.ConnectedConnection != null))
                    {
                        ISwitchCoordinated switchCoordinated = terminal.ConnectedConnection.FindOppositeTerminal(terminal).OwnerComponent as ISwitchCoordinated;
                        if (switchCoordinated != null)
                        {
                            if (switchCoordinated.ParentSwitchCoordinator != null)
                            {
                                // The parent coordinator of the switch is also told that this
                                // coupling takes priority over it.
                                switchCoordinated.ParentSwitchCoordinator.PrioritaryCoordinator = this;
                            }

                            AddSwitchCoordinated(switchCoordinated);
                            switchCoordinatedToCoordinateByCouplable[couplable].Add(switchCoordinated);
                        }
                    }
                }
            }

            // We coordinate all switch attached to each coupler terminal on this coupling
            foreach (ICoupler coupler in netcoupling.Couplers.Values)
            {
                switchCoordinatedToCoordinateByCoupler.Add(coupler, new List<ISwitchCoordinated>());
                ISwitchCoordinated firstSwitch = coupler.FirstCouplerTerminal.OwnerComponent as ISwitchCoordinated;
                if (firstSwitch != null)
                {
                    if (firstSwitch.ParentSwitchCoordinator != null)
                    {
                        firstSwitch.ParentSwitchCoordinator.PrioritaryCoordinator = this;
                    }

                    AddSwitchCoordinated(firstSwitch);
                    switchCoordinatedToCoordinateByCoupler[coupler].Add(firstSwitch);
                }
                ISwitchCoordinated secondSwitch = coupler.SecondCouplerTerminal.OwnerComponent as ISwitchCoordinated;
                // A coupler whose two terminals belong to the same switch lists that switch only
                // once in its entry.
                if ((secondSwitch != null) && (secondSwitch != firstSwitch))
                {
                    if (secondSwitch.ParentSwitchCoordinator != null)
                    {
                        secondSwitch.ParentSwitchCoordinator.PrioritaryCoordinator = this;
                    }

                    AddSwitchCoordinated(secondSwitch);
                    switchCoordinatedToCoordinateByCoupler[coupler].Add(secondSwitch);
                }
            }

            // Once the coupling is rebuilt, every closed mode of the upstream breaker is checked
            // again. If the new topology would make it join several supplies, it is opened.
            if (upstreamSwitchCoordinated != null)
            {
                // This loop assumes every component in the upstream dictionary is an
                // ExploitationNetCircuitBreaker.
                foreach (ExploitationNetCircuitBreaker exploitationNetCircuitBreaker in upstreamSwitchCoordinated.ExploitationElectricalComponentDictionary.Values)
                {
                    if (exploitationNetCircuitBreaker.IsClosed.Value)
                    {
                        // If the circuitbreaker upstream is closed and we couple the switches of coupler make it cannot close
                        // So invert its state
                        if (CannotCloseSwitchInCoupling(true, exploitationNetCircuitBreaker))
                        {
                            // Setting IsClosed here raises SwitchStateChanging again. Opening is
                            // never cancelled, and this coordinator then mirrors the open state
                            // onto the other breakers of the coupler.
                            exploitationNetCircuitBreaker.IsClosed.Value = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Add a coordinated switch to the list of coordinate switches if this one is not attached yet to an switch aggregator
        /// </summary>
        /// <param name="newSwitchCoordinated">The new coordinated switch to add</param>
        public void AddSwitchCoordinated(ISwitchCoordinated newSwitchCoordinated)
        {
            // The Contains check stops the same switch from being subscribed twice, which would
            // run each handler twice.
            if (!switchCoordinatedToCoordinate.Contains(newSwitchCoordinated))
            {
                // This coordinator is marked as the priority coordinator of every switch it holds.
                // RemoveSwitchCoordinated clears this again.
                newSwitchCoordinated.PrioritaryCoordinator = this;
                switchCoordinatedToCoordinate.Add(newSwitchCoordinated);

                if (newSwitchCoordinated.ExploitationElectricalComponentDictionary != null)
                {
                    newSwitchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded += new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded);
                    newSwitchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved += new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved);
                    // Modes that already exist are subscribed now. Modes added later are picked up
                    // through ExploitationModePropertyAdded.
                    foreach (ExploitationElectricalNetworkComponent exploitationComponent in newSwitchCoordinated.ExploitationElectricalComponentDictionary.Values)
                    {
                        var exploitationModeSwitch = exploitationComponent as IExploitationSwitchCoordinated;
                        if (exploitationModeSwitch != null)
                        {
                            subscribeToEvents(exploitationModeSwitch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Called when an exploitation mode was removed from the other element dictionary
        /// </summary>
        /// <param name="sender">Dictionary from which the exploitation mode was removed.</param>
        /// <param name="e">Arguments of exploitation mode removed events.</param>
        private void ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved(object sender, ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent> e)
        {
            var exploitationModeSwitch = (e.ExploitationModeItem as IExploitationSwitchCoordinated);
            if (exploitationModeSwitch != null)
            {
                // The mode id is kept while another switch still uses that mode.
                bool stillUsed = switchCoordinatedToCoordinate.Any(member => member.ExploitationElectricalComponentDictionary != null && member.ExploitationElectricalComponentDictionary.Values.OfType<IExploitationSwitchCoordinated>().Any(item => item != exploitationModeSwitch && item.ExploitationModeId == exploitationModeSwitch.ExploitationModeId));
                if (!stillUsed && exploitationModeIdentifiers.Contains(exploitationModeSwitch.ExploitationModeId))
                {
                    exploitationModeIdentifiers.Remove(exploitationModeSwitch.ExploitationModeId);
                }
                unSubscribeToEvents(exploitationModeSwitch);
            }
        }

        /// <summary>
        /// Called when an exploitation mode was added to the other element dictionary
        /// </summary>
        /// <param name="sender">Dictionary in which the exploitation mode was added.</param>
        /// <param name="e">Arguments of exploitation mode added events.</param>
        private void ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded(object sender, ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent> e)
        {
            var exploitationModeSwitch = (e.ExploitationModeItem as IExploitationSwitchCoordinated);
            if (exploitationModeSwitch != null)
            {
                // A mode id is stored once, however many switches add it.
                if (!exploitationModeIdentifiers.Contains(exploitationModeSwitch.ExploitationModeId))
                {
                    exploitationModeIdentifiers.Add(exploitationModeSwitch.ExploitationModeId);
                }
                subscribeToEvents(exploitationModeSwitch);
            }
        }

        /// <summary>
        /// Remove a coordinated switch to the list of coordinate switches if this one is soon to be attached to any switch aggregator
        /// </summary>
        /// <param name="switchCoordinatedToRemove">The coordinated switch to remove</param>
        public void RemoveSwitchCoordinated(ISwitchCoordinated switchCoordinatedToRemove)
        {
            // Removing a switch that is not held does nothing, so this is also safe for switches
            // that were never added.
            if (switchCoordinatedToCoordinate.Contains(switchCoordinatedToRemove))
            {
                switchCoordinatedToRemove.PrioritaryCoordinator = null;
                switchCoordinatedToCoordinate.Remove(switchCoordinatedToRemove);

                if (switchCoordinatedToRemove.ExploitationElectricalComponentDictionary != null)
                {
                    // Removing an equal delegate detaches the handler, because delegates built
                    // from the same target and method compare equal.
                    switchCoordinatedToRemove.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded -= new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded);
                    switchCoordinatedToRemove.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved -= new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved);
                    foreach (ExploitationElectricalNetworkComponent exploitationComponent in switchCoordinatedToRemove.ExploitationElectricalComponentDictionary.Values)
                    {
                        var exploitationModeSwitch = exploitationComponent as IExploitationSwitchCoordinated;
                        if (exploitationModeSwitch != null)
                        {
                            unSubscribeToEvents(exploitationModeSwitch);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attach to IExploitationSwitchCoordinated SwitchStateChanging event
        /// </summary>
        private void subscribeToEvents(IExploitationSwitchCoordinated exploitationModeSwitch)
        {
            exploitationModeSwitch.SwitchStateChanging += new EventHandler<ExploitationModeCancelValueChangeEventArgs>(exploitationModeSwitch_SwitchStateChanging);
        }

        /// <summary>
        /// Detach to IExploitationSwitchCoordinated SwitchStateChanging event
        /// </summary>
        private void unSubscribeToEvents(IExploitationSwitchCoordinated exploitationModeSwitch)
        {
            exploitationModeSwitch.SwitchStateChanging -= new EventHandler<ExploitationModeCancelValueChangeEventArgs>(exploitationModeSwitch_SwitchStateChanging);
        }

        /// <summary>
        /// State change event for each of switch coordinated
        /// </summary>
        /// <param name="sender">The switch which initiate the event</param>
        /// <param name="e">The event arguments</param>
        private void exploitationModeSwitch_SwitchStateChanging(object sender, ExploitationModeCancelValueChangeEventArgs e)
        {
            // To prevent reentrant loop
            if (!isSwitchIsChangingFromHere)
            {
                try
                {
                    // The flag is set before the other breakers of the coupler are changed below.
                    // Each of those changes raises its own SwitchStateChanging, which comes back
                    // here and returns at once instead of checking and spreading the state again.
                    isSwitchIsChangingFromHere = true;
                    var exploitationSwitch = sender as IExploitationSwitchCoordinated;

                    // The cast assumes NewValue is a boxed bool. Opening (false) is never
                    // cancelled, because CannotCloseSwitchInCoupling only checks when isClosing is
                    // true.
                    e.Cancel = CannotCloseSwitchInCoupling((bool)e.NewValue, exploitationSwitch);

                    if (!e.Cancel)
                    {
                        // If everything is fine so we operate this switch
                        CouplerBlock coupler = (exploitationSwitch.ParentSwitchCoordinated as ElectricalNetworkComponent).OwnerFunctionalBlock as CouplerBlock;
                        if (coupler != null)
                        {
                            // We set all other netCircuitBreaker of this coupler to the same state for this exploitationMode
                            foreach (ElectricalNetworkComponent netCircuitBreaker in coupler.ElectricalComponents.Values)
                            {
                                // This lookup uses the mode of the switch that raised the event,
                                // so breakers only follow each other within one exploitation mode.
                                ExploitationNetCircuitBreaker exploitationNetCircuitBreaker = netCircuitBreaker.ExploitationElectricalComponentDictionary[exploitationSwitch.ExploitationModeId] as ExploitationNetCircuitBreaker;
                                if ((exploitationNetCircuitBreaker != null) && (exploitationNetCircuitBreaker != sender))
                                {
                                    // Each other breaker of the same coupler, in the same
                                    // exploitation mode, takes the requested state. The breaker
                                    // that raised the event is skipped because its own change is
                                    // already under way.
                                    exploitationNetCircuitBreaker.IsClosed.Value = (bool)e.NewValue;
                                }
                            }
                        }
                    }
                }
                finally
                {
                    // The flag is reset in finally so that an exception in the check or in the
                    // propagation does not leave this coordinator ignoring every later switch
                    // change.
                    isSwitchIsChangingFromHere = false;
                }
            }
        }

        /// <summary>
        /// Check if a switch cannot be close for a given exploitation mode
        /// </summary>
        /// <param name="isClosing">To specify if the switch will be closed or open</param>
        /// <param name="exploitationSwitchCoordinated">The exploitation switch coordinated</param>
        /// <returns>True is the circuit breaker cannot be close because it will feed two sources</returns>
        public static bool CannotCloseSwitchInCoupling(bool isClosing, IExploitationSwitchCoordinated exploitationSwitchCoordinated)
        {
            bool cannotCloseSwitch = false;
            // Only a closing move with a known switch is checked. Opening, or a null switch,
            // always returns false.
            if ((isClosing) && (exploitationSwitchCoordinated != null))
            {
                // We recover the parent coupler of this exploitation netCircuitBreaker
                ICoupler coupler = (exploitationSwitchCoordinated.ParentSwitchCoordinated as ElectricalNetworkComponent).OwnerFunctionalBlock as ICoupler;
                if (coupler != null)
                {
                    // In a closed state, if we don't know how close the switch if the opposite terminal is not connected so it is equivalent to the switch is open
                    if ((coupler.FirstCouplerTerminal.ConnectedConnection != null) && (coupler.SecondCouplerTerminal.ConnectedConnection != null))
                    {
                        ICouplable firstCouplable = coupler.FirstCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.FirstCouplerTerminal).OwnerComponent as ICouplable;
                        ICouplable secondCouplable = coupler.SecondCouplerTerminal.ConnectedConnection.FindOppositeTerminal(coupler.SecondCouplerTerminal).OwnerComponent as ICouplable;
                            cannotCloseSwitch = CannotCloseSwitchBetweenCouplables(exploitationSwitchCoordinated, coupler, firstCouplable, secondCouplable);
                    }
                }
                else
                {
                    // A switch that does not belong to a coupler is checked as the breaker of a
                    // source block that feeds a couplable in a coupling.
                    SourceBlock source = (exploitationSwitchCoordinated.ParentSwitchCoordinated as ElectricalNetworkComponent).OwnerFunctionalBlock as SourceBlock;
                    if (source != null)
                    {
                        var output = source.Output;
                        if (output.ConnectedConnection != null)
                        {
                            ICouplable couplable = output.ConnectedConnection.FindOppositeTerminal(output).OwnerComponent as ICouplable;
                            // A source that is not connected to a couplable, or to a couplable
                            // outside any coupling, is never blocked here.
                            if ((couplable != null) && (couplable.ParentCoupling != null))
                            {
                                var allTerminalsMayContainsSources = CouplingManager.GetTerminalFromElectricalyConnectedCouplableInGivenExploitationMode(couplable, null, TerminalType.Input, exploitationSwitchCoordinated.ExploitationModeId);
                                var fBMC = getSynchronizedFunctionalBlockManagerFeedingTerminals(exploitationSwitchCoordinated.ExploitationModeId, allTerminalsMayContainsSources);
                                // If no closed source already feeds the coupled network, the
                                // breaker may close.
                                if (fBMC.Count > 0)
                                {
                                    // This source is not among those already feeding, so closing
                                    // would add a second supply. A substation whose two LV
                                    // breakers are both open is let through first, because it
                                    // would not feed.
                                    if (!fBMC.Contains(source.ParentManager))
                                    {
                                        if (source is SubstationBlock)
                                        {
                                            SubstationBlock substation = source as SubstationBlock;
                                            // These casts assume both LV switchgear items hold an
                                            // ExploitationNetCircuitBreaker for this mode.
                                            if (!(substation.FirstLVSwitchgearItem.ExploitationElectricalComponentDictionary[exploitationSwitchCoordinated.ExploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value && !(substation.SecondLVSwitchgearItem.ExploitationElectricalComponentDictionary[exploitationSwitchCoordinated.ExploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value)
                                            {
                                                // If the substation cbs are opened it is OK
                                                return false;
                                            }
                                        }

                                        // The message lists the sources already feeding, followed
                                        // by this source. Because this name is added last, no
                                        // separator is left to trim.
                                        cannotCloseSwitch = true;
                                        string sourcesName = "";
                                        foreach (ISynchronizedFunctionalBlockManager sourceHV in fBMC)
                                        {
                                            sourcesName += (sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue + ", ";
                                        }

                                        sourcesName += source.Name.DisplayedValue;
                                        IMessageLocalizer messageLocalizer = ElectricalTopologyResources.Instance.Dictionary;
                                        LocalizedMessage message = null;
                                        message = new LocalizedMessage("Message.Coupling.ClosingSwitchError.CouplingFeededByToMuchSources", messageLocalizer, new StringParameter(sourcesName));

                                        MessagesNotifier.Instance.Notify(MessageBehavior.Error, message);
                                    }
                                    else if (fBMC.Count > 1)
                                    {
                                        cannotCloseSwitch = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            return cannotCloseSwitch;
        }

        /// <summary>
        /// Work out if a switch would merge two different substations
        /// </summary>
        /// <param name="exploitationSwitchCoordinated">The IExploitationSwitchCoordinated switch</param>
        /// <param name="coupler">The coupler between two couplables</param>
        /// <param name="firstCouplable">The first couplable</param>
        /// <param name="secondCouplable">The second couplable</param>
        /// <returns>True if the switch cannot be closed because it merge two substations</returns>
        public static bool CannotCloseSwitchBetweenCouplables(IExploitationSwitchCoordinated exploitationSwitchCoordinated, ICoupler coupler, ICouplable firstCouplable, ICouplable secondCouplable)
        {
            // We search all sources feeding the first and the second couplable
            bool cannotCloseSwitch = false;

            // The coupler is passed along with each couplable, and the terminals are gathered for
            // this exploitation mode only.
            var firstTerminals = CouplingManager.GetTerminalFromElectricalyConnectedCouplableInGivenExploitationMode(firstCouplable, coupler, TerminalType.Input, exploitationSwitchCoordinated.ExploitationModeId);

            var secondTerminals = CouplingManager.GetTerminalFromElectricalyConnectedCouplableInGivenExploitationMode(secondCouplable, coupler, TerminalType.Input, exploitationSwitchCoordinated.ExploitationModeId);

            var feedingFBMCFIrst = getSynchronizedFunctionalBlockManagerFeedingTerminals(exploitationSwitchCoordinated.ExploitationModeId, firstTerminals);
            var feedingFBMCSecond = getSynchronizedFunctionalBlockManagerFeedingTerminals(exploitationSwitchCoordinated.ExploitationModeId, secondTerminals);
            // If either side has no closed feeding source, closing cannot join two supplies, so it
            // is allowed.
            if ((feedingFBMCFIrst.Count > 0) && (feedingFBMCSecond.Count > 0))
            {
                // If more than one manager already feeds either side, closing is refused. No
                // message is raised for this case.
                if ((feedingFBMCFIrst.Count > 1) || (feedingFBMCSecond.Count > 1))
                {
                    cannotCloseSwitch = true;
                }
                else if (feedingFBMCFIrst.Intersect(feedingFBMCSecond).Count() != 1)
                {
                    cannotCloseSwitch = true;

                    // We recover a message to explain why operation was cancelled
                    string sourcesName = "";
                    Collection<string> displayedNameSources = new Collection<string>();
                    // The names are collected from both sides without duplicates, so the message
                    // lists each source once even if it appears on both sides.
                    foreach (ISynchronizedFunctionalBlockManager sourceHV in feedingFBMCFIrst)
                    {
                        if (!displayedNameSources.Contains((sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue))
                        {
                            sourcesName += (sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue + ", ";
                            displayedNameSources.Add((sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue);
                        }
                    }
                    foreach (ISynchronizedFunctionalBlockManager sourceHV in feedingFBMCSecond)
                    {
                        if (!displayedNameSources.Contains((sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue))
                        {
                            sourcesName += (sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue + ", ";
                            displayedNameSources.Add((sourceHV.MainSynchronizedFunctionalBlock as SourceBlock).Name.DisplayedValue);
                        }
                    }

                    // Every name is added with a trailing ", ", so the last separator is trimmed.
                    // For example, "A, B, " becomes "A, B". The space is trimmed before the comma,
                    // so the order of these two calls matters.
                    sourcesName = sourcesName.TrimEnd(' ');
                    sourcesName = sourcesName.TrimEnd(',');

                    IMessageLocalizer messageLocalizer = ElectricalTopologyResources.Instance.Dictionary;
                    LocalizedMessage message = null;
                    message = new LocalizedMessage("Message.Coupling.ClosingSwitchError.CouplingFeededByToMuchSources", messageLocalizer, new StringParameter(sourcesName));

                    MessagesNotifier.Instance.Notify(MessageBehavior.Error, message);
                }
            }
            return cannotCloseSwitch;
        }

        /// <summary>
        /// Evaluate SynchronizedFunctionalBlockManager list from the firstTerminals.  
        /// Exploitation Mode is filtered.
        /// </summary>
        /// <param name="exploitationModeId">the exploitation mode selected</param>
        /// <param name="firstTerminals">the first termina llist</param>
        /// <returns>SynchronizedFunctionalBlockManager collection</returns>
        private static Collection<ISynchronizedFunctionalBlockManager> getSynchronizedFunctionalBlockManagerFeedingTerminals(Guid exploitationModeId, Collection<Terminal> firstTerminals)
        {
            var fBMC = new Collection<ISynchronizedFunctionalBlockManager>();
            foreach (Terminal firstTerminal in firstTerminals)
            {
                // We recover the sibling functional blocks manager of each functional block connected to this coupler
                if (firstTerminal.ConnectedConnection != null)
                {
                    var substation1 = firstTerminal.ConnectedConnection.FindOppositeTerminal(firstTerminal).OwnerFunctionalBlock as SubstationBlock;
                    if (substation1 != null)
                    {
                        // A substation counts as feeding only when both of its LV breakers are
                        // closed in this mode. Each manager is added once.
                        if ((substation1.FirstLVSwitchgearItem.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value 
                            && (substation1.SecondLVSwitchgearItem.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value
                            && !fBMC.Contains(substation1.ParentManager))
                        {
                            fBMC.Add(substation1.ParentManager);
                        }
                    }
                    else
                    {
                        SourceBlock source = firstTerminal.ConnectedConnection.FindOppositeTerminal(firstTerminal).OwnerFunctionalBlock as SourceBlock;
                        if (source == null)
                        {
                            // Every terminal given here must lead to a substation or to another
                            // source block. Any other block makes this method throw.
                            throw new ArgumentException("Must be a source block");
                        }
                        else
                        {
                            // A plain source counts as feeding when its circuit breaker or fuse
                            // unit is closed in this mode.
                            if ((source.CircuitBreakerOrFuseCombinationUnitNetworkComponent.ExploitationElectricalComponentDictionary[exploitationModeId] as ExploitationNetCircuitBreaker).IsClosed.Value && !fBMC.Contains(source.ParentManager))
                            {
                                fBMC.Add(source.ParentManager);
                            }
                        }
                    }
                }
            }

            return fBMC;
        }

        /// <summary>
        /// Used to declare this coordinator as a listener of all switch coordinateds
        /// </summary>
        public void SubscribesToAddRemoveExploitationModes()
        {
            // Detaching first means repeated calls do not stack handlers.
            UnsubscribesToAddRemoveExploitationModes();
            foreach (ISwitchCoordinated switchCoordinated in switchCoordinatedToCoordinate)
            {
                if (switchCoordinated.ExploitationElectricalComponentDictionary != null)
                {
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded += new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded);
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved += new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved);
                }
                else
                {
                    // We declare parent switch as listeners
                    SwitchCoordinator switchCoordinator = switchCoordinated as SwitchCoordinator;
                    if (switchCoordinator != null)
                    {
                        switchCoordinator.SubscribesToAddRemoveExploitationModes();
                    }
                }
            }
        }

        /// <summary>
        /// Used to undeclare this coordinator as a listener of all switch coordinateds
        /// </summary>
        public void UnsubscribesToAddRemoveExploitationModes()
        {
            foreach (ISwitchCoordinated switchCoordinated in switchCoordinatedToCoordinate)
            {
                if (switchCoordinated.ExploitationElectricalComponentDictionary != null)
                {
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded -= new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded);
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved -= new EventHandler<ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent>>(ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved);
                }
                else 
                {
                    // We declare parent switch as listeners
                    SwitchCoordinator switchCoordinator = switchCoordinated as SwitchCoordinator;
                    if (switchCoordinator != null)
                    {
                        switchCoordinator.UnsubscribesToAddRemoveExploitationModes();
                    }
                }
            }
        }

        /// <summary>
        /// Clear all coordinated switches
        /// </summary>
        public void Clear()
        {
            // The copy is needed because RemoveSwitchCoordinated shrinks the list during the loop.
            foreach (ISwitchCoordinated switchCoordinated in switchCoordinatedToCoordinate.ToArray())
            {
                RemoveSwitchCoordinated(switchCoordinated);
            }
        }

        #region ISwitchCoordinated implementation

        /// <summary>
        /// Priority coordinator (not used in couplings)
        /// </summary>
        public ISwitchCoordinator PrioritaryCoordinator
        {
            get
            {
                // The getter always returns null and the setter ignores its value, so a coupling
                // coordinator never takes a priority coordinator.
                return null;
            }
            set
            {
            }
        }

        /// <summary>
        /// get all switches coordinated by a coupling
        /// </summary>
        public Collection<ISwitchCoordinated> SwitchCoordinatedToCoordinate
        {
            get
            {
                // A new collection is returned, so changes made by callers do not reach the
                // internal list.
                return new Collection<ISwitchCoordinated>(switchCoordinatedToCoordinate);
            }
        }
        #endregion
    }

}
