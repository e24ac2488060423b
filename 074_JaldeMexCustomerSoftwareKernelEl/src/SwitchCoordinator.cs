namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalSolution;

    using ElectricalEquipment;
    using Events;

    /// <summary>
    /// Switch Coordinator is used to coordinate switch opening or closing in a network.
    /// <para>This implementation uses the Composite pattern.</para>
    /// </summary>
    [Serializable]
    public class SwitchCoordinator : ISwitchCoordinator
    {
        private CoordinatorType coordinatorType;

        private Collection<Guid> exploitationModeIdentifiers = new Collection<Guid>();

        private ISwitchCoordinator parentSwitchCoordinator;

        private ISwitchCoordinator rootSwitchCoordinator;

        private List<ISwitchCoordinated> switchCoordinatedToCoordinate = new List<ISwitchCoordinated>();

        private bool stateAlreadyChanging;

        private ISwitchCoordinator prioritaryCoordinator;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SwitchCoordinator" /> class.
        /// </summary>
        /// <param name="coordinatorType">Type of the coordinator.</param>
        public SwitchCoordinator(CoordinatorType coordinatorType)
        {
            this.coordinatorType = coordinatorType;

            // A new coordinator is its own root until it is added to a parent.
            this.rootSwitchCoordinator = this;
            this.parentSwitchCoordinator = null;
        }

        #region ISwitchCoordinator Implementation

        /// <summary>
        /// Gets or sets the type of the coordinator.
        /// </summary>
        /// <value>The type of the coordinator.</value>
        public CoordinatorType CoordinatorType
        {
            get
            {
                return this.coordinatorType;
            }

            set
            {
                this.coordinatorType = value;
            }
        }

        /// <summary>
        /// Checks if a SwitchCoordinated is closed in the network with a particular ExploitationMode.
        /// This check is based on the type of the coordinator.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <returns><see langword="True" /> if specified SwitchCoordinated is closed in the network with a particular ExploitationMode; otherwise, <see langword="False" />.</returns>
        public bool IsClosed(Guid exploitationModeId)
        {
            bool isClosed = true;
            // An empty group starts as not closed. The Synchronized case below resets the value to
            // true.
            if (this.SwitchCoordinatedToCoordinate.Count == 0)
            {
                isClosed = false;
            }

            switch (this.coordinatorType)
            {
                // In an Inverter group, one closed member makes the group closed.
                case CoordinatorType.Inverter:
                    isClosed = false;
                    foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                    {
                        if (switchCoordinated.IsClosed(exploitationModeId))
                        {
                            isClosed = true;
                            break;
                        }
                    }

                    break;
                // In a NoEffect group, one open member makes the group open. An empty group stays
                // not closed.
                case CoordinatorType.NoEffect:
                    foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                    {
                        if (!switchCoordinated.IsClosed(exploitationModeId))
                        {
                            isClosed = false;
                            break;
                        }
                    }

                    break;
                case CoordinatorType.MutualSource:
                    isClosed = false;
                    foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                    {
                        if (switchCoordinated.IsClosed(exploitationModeId))
                        {
                            isClosed = true;
                            break;
                        }
                    }

                    break;
                // In a Synchronized group, the group is closed only when every member is closed.
                case CoordinatorType.Synchronized:
                    isClosed = true;
                    foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                    {
                        if (!switchCoordinated.IsClosed(exploitationModeId))
                        {
                            isClosed = false;
                            break;
                        }
                    }

                    break;
            }

            return isClosed;
        }

        /// <summary>
        /// Gets the close state if the SwitchCoordinated specified by the ExploitationModeId 
        /// is using the new state that you want to set.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <param name="switchCoordinated">The switch coordinated.</param>
        /// <param name="newState">if set to <see langword="true" /> if you attempt to close the <paramref name="switchCoordinated" />; otherwise, <see langword="false" />.</param>
        /// <returns><see langword="True" /> if the switchCoordinator will be closed; otherwise, <see langword="False" />.</returns>
        public bool WillBeClosed(Guid exploitationModeId, ISwitchCoordinated switchCoordinated, bool newState)
        {
            // The forecast starts from the requested state, and the other members can then
            // override it.
            bool isClosed = newState;
            if (this.SwitchCoordinatedToCoordinate.Count == 0)
            {
                isClosed = false;
            }

            switch (this.coordinatorType)
            {
                case CoordinatorType.Inverter:
                    foreach (ISwitchCoordinated switchCoordinatedToCoordinate in this.SwitchCoordinatedToCoordinate)
                    {
                        // The member being changed is excluded, because its future state is
                        // newState rather than its present one.
                        if (switchCoordinated != switchCoordinatedToCoordinate && switchCoordinatedToCoordinate.IsClosed(exploitationModeId))
                        {
                            isClosed = true;
                            break;
                        }
                    }

                    break;
                case CoordinatorType.NoEffect:
                    foreach (ISwitchCoordinated switchCoordinatedToCoordinate in this.SwitchCoordinatedToCoordinate)
                    {
                        if (switchCoordinated != switchCoordinatedToCoordinate && !switchCoordinatedToCoordinate.IsClosed(exploitationModeId))
                        {
                            isClosed = false;
                            break;
                        }
                    }

                    break;
                case CoordinatorType.MutualSource:
                    foreach (ISwitchCoordinated switchCoordinatedToCoordinate in this.SwitchCoordinatedToCoordinate)
                    {
                        // For MutualSource, any other member that is closed keeps the group closed
                        // whatever newState is.
                        if (switchCoordinated != switchCoordinatedToCoordinate && switchCoordinatedToCoordinate.IsClosed(exploitationModeId))
                        {
                            isClosed = true;
                            break;
                        }
                    }

                    break;
                case CoordinatorType.Synchronized:
                    isClosed = newState;
                    break;
            }

            return isClosed;
        }

        /// <summary>
        /// Changes the state of the switch.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <param name="exploitationModeSwitchComponent">The exploitation mode switch component.</param>
        /// <param name="closed">if set to <see langword="true" /> switch will be closed; otherwise, switch will be open.</param>
        protected void changeSwitchState(Guid exploitationModeId, IExploitationModeSwitchComponent exploitationModeSwitchComponent, bool closed)
        {
            // Whether a write is needed is decided by the group state, not by the target switch's
            // own state. If the group already has the requested state, nothing is written and no
            // event is raised.
            bool isClosed = this.IsClosed(exploitationModeId);
            if (closed != isClosed)
            {
                // This looks the switch up by mode id. An entry that is not an
                // IExploitationModeSwitch is ignored.
                IExploitationModeSwitch exploitationModeSwitch = exploitationModeSwitchComponent.ExploitationElectricalComponentDictionary[exploitationModeId] as IExploitationModeSwitch;
                if (exploitationModeSwitch != null)
                {
                    exploitationModeSwitch.IsClosed.Value = closed;
                }
            }
        }

        /// <summary>
        /// Opens the specified exploitation mode id.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <param name="exploitationModeSwitchComponent">The part of the network that must be opened.</param>
        public void Open(Guid exploitationModeId, IExploitationModeSwitchComponent exploitationModeSwitchComponent)
        {
            this.changeSwitchState(exploitationModeId, exploitationModeSwitchComponent, false);
        }

        /// <summary>
        /// Closes the specified exploitation mode id.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <param name="exploitationModeSwitchComponent">The part of the network that must be closed.</param>
        public void Close(Guid exploitationModeId, IExploitationModeSwitchComponent exploitationModeSwitchComponent)
        {
            this.changeSwitchState(exploitationModeId, exploitationModeSwitchComponent, true);
        }

        /// <summary>
        /// Adds the SwitchCoordinatedTo coordinate.
        /// </summary>
        /// <param name="newSwitchCoordinated">The new SwitchCoordinated.</param>
        public void AddSwitchCoordinated(ISwitchCoordinated newSwitchCoordinated)
        {
            if (!this.SwitchCoordinatedToCoordinate.Contains(newSwitchCoordinated))
            {
                // Parent and root are set before the initial state alignment below, so a nested
                // member already points at this tree when its events start to arrive.
                newSwitchCoordinated.ParentSwitchCoordinator = this;
                newSwitchCoordinated.RootSwitchCoordinator = this.rootSwitchCoordinator;
                // A non-null dictionary marks a plain switch. A coordinator always returns null
                // for this property, so coordinators take the else branch.
                if (newSwitchCoordinated.ExploitationElectricalComponentDictionary != null)
                {
                    newSwitchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded += this.ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded;
                    newSwitchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved += this.ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved;

                    foreach (ExploitationElectricalNetworkComponent networkComponent in newSwitchCoordinated.ExploitationElectricalComponentDictionary.Values)
                    {
                        IExploitationSwitchCoordinated exploitationModeSwitch = networkComponent as IExploitationSwitchCoordinated;
                        if (exploitationModeSwitch != null)
                        {
                            switch (this.coordinatorType)
                            {
                                case CoordinatorType.Inverter:
                                    // An Inverter group that is already closed forces a newly
                                    // added switch open, so at most one closed path comes from the
                                    // new member.
                                    if (this.IsClosed(exploitationModeSwitch.ExploitationModeId))
                                    {
                                        exploitationModeSwitch.IsClosed.Value = false;
                                    }

                                    break;
                                case CoordinatorType.MutualSource:
                                    // With no existing members there is no group state to copy, so
                                    // the first switch keeps its own state.
                                    if (this.SwitchCoordinatedToCoordinate.Count > 0)
                                    {
                                        // The group state is computed before the new member is
                                        // added at the end of this method, so it reflects only the
                                        // existing members.
                                        bool currentState = this.IsClosed(exploitationModeSwitch.ExploitationModeId);
                                        if (exploitationModeSwitch.IsClosed.Value != currentState)
                                        {
                                            exploitationModeSwitch.IsClosed.Value = currentState;
                                        }
                                    }

                                    break;
                                case CoordinatorType.Synchronized:
                                    if (this.SwitchCoordinatedToCoordinate.Count > 0)
                                    {
                                        bool currentState = this.IsClosed(exploitationModeSwitch.ExploitationModeId);
                                        if (exploitationModeSwitch.IsClosed.Value != currentState)
                                        {
                                            exploitationModeSwitch.IsClosed.Value = currentState;
                                        }
                                    }

                                    break;
                            }

                            // Every switch-capable mode entry is subscribed, whatever the
                            // coordinator type is.
                            this.subscribeToEvents(exploitationModeSwitch);
                        }
                    }
                }
                else
                {
                    ISwitchCoordinator switchCoordinator = newSwitchCoordinated as ISwitchCoordinator;
                    if (switchCoordinator != null)
                    {
                        // A nested coordinator reports its changes through SwitchStateChanging
                        // rather than through per-mode switch events.
                        switchCoordinator.SwitchStateChanging += this.switchCoordinator_SwitchStateChanging;

                        // Alignment only covers the modes the child already knows. Modes added
                        // later are not realigned here.
                        foreach (Guid exploitationModeId in switchCoordinator.ExploitationModeIdentifiers)
                        {
                            switch (this.coordinatorType)
                            {
                                case CoordinatorType.Inverter:
                                    if (this.IsClosed(exploitationModeId))
                                    {
                                        switchCoordinator.SetCloseStateClose(exploitationModeId, false);
                                    }

                                    break;
                                case CoordinatorType.MutualSource:
                                    // Only valid when switchCoordinated are network switch
                                    throw new NotSupportedException("CoordinatorType.MutualSource");
                                case CoordinatorType.Synchronized:
                                    if (this.IsClosed(exploitationModeId))
                                    {
                                        // A Synchronized group that is closed closes the newly
                                        // added coordinator as well. An open group leaves it
                                        // unchanged.
                                        switchCoordinator.SetCloseStateClose(exploitationModeId, true);
                                    }

                                    break;
                            }
                        }
                    }
                }

                // The member is added last, so the IsClosed calls above ignore it. A duplicate
                // member is ignored entirely because of the Contains check.
                this.SwitchCoordinatedToCoordinate.Add(newSwitchCoordinated);
            }
        }

        /// <summary>
        /// Removes all switchCoordinated to the switch coordinator.
        /// </summary>
        public void Clear()
        {
            // ToArray takes a snapshot first, because RemoveSwitchCoordinated removes from the
            // same list and would otherwise break the enumeration.
            foreach (ISwitchCoordinated switchCoordinated in this.switchCoordinatedToCoordinate.ToArray())
            {
                this.RemoveSwitchCoordinated(switchCoordinated);
            }
        }

        /// <summary>
        /// Subscribes to add remove exploitation modes.
        /// </summary>
        public void SubscribesToAddRemoveExploitationModes()
        {
            // Existing handlers are removed first, so calling this again does not subscribe twice.
            // Handlers that are subscribed more than once fire once for each subscription.
            this.UnsubscribesToAddRemoveExploitationModes();

            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
            {
                if (switchCoordinated.ExploitationElectricalComponentDictionary != null)
                {
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded += this.ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded;
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved += this.ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved;
                }
                else
                {
                    SwitchCoordinator switchCoordinator = switchCoordinated as SwitchCoordinator;
                    if (switchCoordinator != null)
                    {
                        // Nested coordinators subscribe their own switches, so the whole subtree
                        // is covered.
                        switchCoordinator.SubscribesToAddRemoveExploitationModes();
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes to add remove exploitation modes.
        /// </summary>
        public void UnsubscribesToAddRemoveExploitationModes()
        {
            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
            {
                if (switchCoordinated.ExploitationElectricalComponentDictionary != null)
                {
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded -= this.ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded;
                    switchCoordinated.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved -= this.ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved;
                }
                else
                {
                    SwitchCoordinator switchCoordinator = switchCoordinated as SwitchCoordinator;
                    if (switchCoordinator != null)
                    {
                        switchCoordinator.UnsubscribesToAddRemoveExploitationModes();
                    }
                }
            }
        }

        private void switchCoordinator_SwitchStateChanging(object sender, ExploitationModeCancelValueChangeEventArgs e)
        {
            // Only closing is coordinated between nested coordinators. An opening notification
            // from a child passes through with no effect.
            if ((bool)e.NewValue)
            {
                ISwitchCoordinator senderSwitchCoordinator = sender as ISwitchCoordinator;
                if (senderSwitchCoordinator != null)
                {
                    switch (this.coordinatorType)
                    {
                        case CoordinatorType.Inverter:
                            // This state is captured once, before any member is opened, so each
                            // later comparison reports a change against the group's starting
                            // state.
                            bool closed = this.IsClosed(e.ExploitationModeId);
                            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                            {
                                ISwitchCoordinator switchCoordinator = switchCoordinated as ISwitchCoordinator;
                                if (switchCoordinator != null)
                                {
                                    // The child coordinator that is closing keeps its state, and
                                    // only the other nested coordinators are opened.
                                    if (switchCoordinator != senderSwitchCoordinator)
                                    {
                                        switchCoordinator.SetCloseStateClose(e.ExploitationModeId, false);
                                    }
                                }
                                else
                                {
                                    // The indexer is used with the mode id from the event, so
                                    // every plain member needs an entry for that mode.
                                    IExploitationSwitchCoordinated exploitationSwitchCoordinated = switchCoordinated.ExploitationElectricalComponentDictionary[e.ExploitationModeId] as IExploitationSwitchCoordinated;
                                    if (exploitationSwitchCoordinated != null && exploitationSwitchCoordinated.IsClosed.Value)
                                    {
                                        exploitationSwitchCoordinated.IsClosed.Value = false;
                                        bool newClosed = this.IsClosed(e.ExploitationModeId);
                                        if (closed != newClosed && this.SwitchStateChanging != null)
                                        {
                                            ExploitationModeCancelValueChangeEventArgs switchStateChangingEventArgs = new ExploitationModeCancelValueChangeEventArgs(closed, newClosed, e.ExploitationModeId);
                                            this.SwitchStateChanging(this, switchStateChangingEventArgs);
                                            e.Cancel = switchStateChangingEventArgs.Cancel;
                                            if (e.Cancel)
                                            {
                                                return;
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                        case CoordinatorType.MutualSource:
                        case CoordinatorType.Synchronized:
                            bool willClosed = this.IsClosed(e.ExploitationModeId);
                            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                            {
                                ISwitchCoordinator switchCoordinator = switchCoordinated as ISwitchCoordinator;
                                if (switchCoordinator != null)
                                {
                                    switchCoordinator.SetCloseStateClose(e.ExploitationModeId, false);
                                }
                                else
                                {
                                    // WillBeClosed forecasts the group state as if this member
                                    // were closed, so the parent can veto before anything is
                                    // applied.
                                    bool newWillBeClosed = this.WillBeClosed(e.ExploitationModeId, switchCoordinated, true);
                                    if (willClosed != newWillBeClosed && this.SwitchStateChanging != null)
                                    {
                                        ExploitationModeCancelValueChangeEventArgs switchStateChangingEventArgs = new ExploitationModeCancelValueChangeEventArgs(willClosed, newWillBeClosed, e.ExploitationModeId);
                                        this.SwitchStateChanging(this, switchStateChangingEventArgs);
                                        e.Cancel = switchStateChangingEventArgs.Cancel;
                                        if (e.Cancel)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }

                            break;
                        default:
                            // CoordinatorType.NoEffect also reaches this throw, because no case
                            // handles it here.
                            throw new ArgumentOutOfRangeException("sender");
                    }
                }
            }
        }

        /// <summary>
        /// Removes the SwitchCoordinatedTo coordinate.
        /// </summary>
        /// <param name="switchCoordinatedToRemove">The SwitchCoordinated to remove.</param>
        public void RemoveSwitchCoordinated(ISwitchCoordinated switchCoordinatedToRemove)
        {
            if (this.SwitchCoordinatedToCoordinate.Contains(switchCoordinatedToRemove))
            {
                this.SwitchCoordinatedToCoordinate.Remove(switchCoordinatedToRemove);
                // A removed plain switch keeps its previous root reference. Only its parent is
                // cleared.
                switchCoordinatedToRemove.ParentSwitchCoordinator = null;
                ISwitchCoordinator switchCoordinator = switchCoordinatedToRemove as ISwitchCoordinator;
                if (switchCoordinator != null)
                {
                    // Once detached, a removed coordinator becomes the root of its own subtree.
                    // The RootSwitchCoordinator setter passes that root down to its members.
                    switchCoordinatedToRemove.RootSwitchCoordinator = switchCoordinator;
                    switchCoordinator.SwitchStateChanging -= this.switchCoordinator_SwitchStateChanging;
                }

                if (switchCoordinatedToRemove.ExploitationElectricalComponentDictionary != null)
                {
                    switchCoordinatedToRemove.ExploitationElectricalComponentDictionary.ExploitationModePropertyAdded -= this.ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded;
                    switchCoordinatedToRemove.ExploitationElectricalComponentDictionary.ExploitationModePropertyRemoved -= this.ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved;

                    foreach (ExploitationElectricalNetworkComponent networkComponent in switchCoordinatedToRemove.ExploitationElectricalComponentDictionary.Values)
                    {
                        IExploitationSwitchCoordinated exploitationModeSwitch = networkComponent as IExploitationSwitchCoordinated;
                        if (exploitationModeSwitch != null)
                        {
                            // Each mode entry's handler is detached so the removed switch no
                            // longer drives this group.
                            this.unSubscribeToEvents(exploitationModeSwitch);
                        }
                    }
                }
            }
        }

        private void ExploitationElectricalComponentDictionary_ExploitationModePropertyRemoved(object sender, ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent> e)
        {
            IExploitationSwitchCoordinated exploitationSwitchSubject = e.ExploitationModeItem as IExploitationSwitchCoordinated;
            if (exploitationSwitchSubject != null)
            {
                // The Contains check keeps Remove from being called for a mode id that is not in
                // the list.
                bool stillUsed = this.switchCoordinatedToCoordinate.Any(member => member.ExploitationElectricalComponentDictionary != null && member.ExploitationElectricalComponentDictionary.Values.OfType<IExploitationSwitchCoordinated>().Any(item => item != exploitationSwitchSubject && item.ExploitationModeId == exploitationSwitchSubject.ExploitationModeId));
                if (!stillUsed && exploitationModeIdentifiers.Contains(exploitationSwitchSubject.ExploitationModeId))
                {
                    this.exploitationModeIdentifiers.Remove(exploitationSwitchSubject.ExploitationModeId);
                }

                this.unSubscribeToEvents(exploitationSwitchSubject);
            }
        }

        private void ExploitationElectricalComponentDictionary_ExploitationModePropertyAdded(object sender, ExploitationModeItemEventArgs<ExploitationElectricalNetworkComponent> e)
        {
            IExploitationSwitchCoordinated exploitationSwitchSubject = e.ExploitationModeItem as IExploitationSwitchCoordinated;
            if (exploitationSwitchSubject != null)
            {
                // Several members can report the same mode, and the id is stored once.
                if (!exploitationModeIdentifiers.Contains(exploitationSwitchSubject.ExploitationModeId))
                {
                    exploitationModeIdentifiers.Add(exploitationSwitchSubject.ExploitationModeId);
                }

                this.subscribeToEvents(exploitationSwitchSubject);
            }
        }

        private void subscribeToEvents(IExploitationSwitchCoordinated exploitationModeSwitch)
        {
            exploitationModeSwitch.SwitchStateChanging += this.exploitationModeSwitch_SwitchStateChanging;            
        }

        private void exploitationModeSwitch_SwitchStateChanging(object sender, ExploitationModeCancelValueChangeEventArgs e)
        {
            // Only closing requests are coordinated, with one exception: a Synchronized group
            // mirrors opening as well, so both directions pass this test for that type.
            if (!this.stateAlreadyChanging && ((bool)e.NewValue || this.coordinatorType == CoordinatorType.Synchronized))
            {
                IExploitationSwitchCoordinated exploitationModeSwitch = sender as IExploitationSwitchCoordinated;
                if (exploitationModeSwitch != null)
                {
                    // When the parent's prioritary coordinator requires coordination by the root
                    // only, this coordinator leaves the change alone.
                    if (exploitationModeSwitch.ParentSwitchCoordinated.PrioritaryCoordinator != null && exploitationModeSwitch.ParentSwitchCoordinated.PrioritaryCoordinator.CoordinateByRootCoordinatorOnly)
                    {
                        return;
                    }

                    switch (this.coordinatorType)
                    {
                        // In an Inverter group, closing one switch opens every other member.
                        // Nested coordinators are opened through SetCloseStateClose.
                        case CoordinatorType.Inverter:
                            bool closed = this.IsClosed(exploitationModeSwitch.ExploitationModeId);
                            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                            {
                                ISwitchCoordinator switchCoordinator = switchCoordinated as ISwitchCoordinator;
                                if (switchCoordinator != null)
                                {
                                    switchCoordinator.SetCloseStateClose(exploitationModeSwitch.ExploitationModeId, false);
                                }
                                else
                                {
                                    // Members with no exploitation mode entries are skipped, so
                                    // the dictionary indexer below is never used on an empty
                                    // dictionary.
                                    if (switchCoordinated.ExploitationElectricalComponentDictionary.Count > 0)
                                    {
                                        IExploitationSwitchCoordinated exploitationSwitchCoordinated = switchCoordinated.ExploitationElectricalComponentDictionary[exploitationModeSwitch.ExploitationModeId] as IExploitationSwitchCoordinated;
                                        // The switch that raised the event is excluded, so only
                                        // its siblings are forced open. Siblings that are already
                                        // open are left alone and raise nothing.
                                        if (exploitationSwitchCoordinated != null && exploitationSwitchCoordinated != exploitationModeSwitch && exploitationSwitchCoordinated.IsClosed.Value)
                                        {
                                            exploitationSwitchCoordinated.IsClosed.Value = false;
                                            // The group state is read again after each forced
                                            // opening, because every change to a member can alter
                                            // the result of IsClosed.
                                            bool newClosed = this.IsClosed(exploitationModeSwitch.ExploitationModeId);
                                            // The group's own SwitchStateChanging is raised only
                                            // when opening this member flips the group's overall
                                            // closed state. Here "closed" is the state before the
                                            // loop began.
                                            if (closed != newClosed && this.SwitchStateChanging != null)
                                            {
                                                ExploitationModeCancelValueChangeEventArgs switchStateChangingEventArgs = new ExploitationModeCancelValueChangeEventArgs(closed, newClosed, exploitationModeSwitch.ExploitationModeId);
                                                this.SwitchStateChanging(this, switchStateChangingEventArgs);
                                                // The outer veto is copied back into the original
                                                // event arguments so the switch that started the
                                                // change can see it. Returning stops the remaining
                                                // members from being touched, but members already
                                                // opened in earlier iterations stay open.
                                                e.Cancel = switchStateChangingEventArgs.Cancel;
                                                if (e.Cancel)
                                                {
                                                    return;
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            break;
                        case CoordinatorType.NoEffect:
                            bool willClosed = this.IsClosed(exploitationModeSwitch.ExploitationModeId);
                            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                            {
                                ISwitchCoordinator switchCoordinator = switchCoordinated as ISwitchCoordinator;
                                if (switchCoordinator != null)
                                {
                                    switchCoordinator.SetCloseStateClose(exploitationModeSwitch.ExploitationModeId, false);
                                }
                                else
                                {
                                    // The parent is told, and can veto, when closing this member
                                    // would change the group state compared with the current one.
                                    bool newWillBeClosed = this.WillBeClosed(exploitationModeSwitch.ExploitationModeId, switchCoordinated, true);
                                    if (willClosed != newWillBeClosed && this.SwitchStateChanging != null)
                                    {
                                        ExploitationModeCancelValueChangeEventArgs switchStateChangingEventArgs = new ExploitationModeCancelValueChangeEventArgs(willClosed, newWillBeClosed, exploitationModeSwitch.ExploitationModeId);
                                        this.SwitchStateChanging(this, switchStateChangingEventArgs);
                                        e.Cancel = switchStateChangingEventArgs.Cancel;
                                        if (e.Cancel)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }

                            break;
                        case CoordinatorType.MutualSource:
                            bool newClosedMutual = this.IsClosed(exploitationModeSwitch.ExploitationModeId);
                            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                            {
                                ISwitchCoordinator switchCoordinator = switchCoordinated as ISwitchCoordinator;
                                if (switchCoordinator != null)
                                {
                                    switchCoordinator.SetCloseStateClose(exploitationModeSwitch.ExploitationModeId, false);
                                }
                                else
                                {
                                    bool newWillBeClosed = this.WillBeClosed(exploitationModeSwitch.ExploitationModeId, switchCoordinated, true);
                                    // MutualSource compares against the current state in the same
                                    // way, but the closing is always reported as the forecast
                                    // value from WillBeClosed.
                                    if (newClosedMutual != newWillBeClosed && this.SwitchStateChanging != null)
                                    {
                                        ExploitationModeCancelValueChangeEventArgs switchStateChangingEventArgs = new ExploitationModeCancelValueChangeEventArgs(newClosedMutual, newWillBeClosed, exploitationModeSwitch.ExploitationModeId);
                                        this.SwitchStateChanging(this, switchStateChangingEventArgs);
                                        e.Cancel = switchStateChangingEventArgs.Cancel;
                                        if (e.Cancel)
                                        {
                                            return;
                                        }
                                    }
                                }
                            }

                            break;
                        case CoordinatorType.Synchronized:
                            // This flag is set before the members are driven. Setting a member
                            // raises its own SwitchStateChanging, which comes back into this
                            // handler, and the check at the top of the handler then ignores that
                            // nested call. Without the flag, each member change would start
                            // another round of propagation.
                            this.stateAlreadyChanging = true;
                            foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                            {
                                ISwitchCoordinator switchCoordinator = switchCoordinated as ISwitchCoordinator;
                                if (switchCoordinator != null)
                                {
                                    // Nested coordinators receive the requested state, whether
                                    // opening or closing. Plain switches are set too, except the
                                    // sender, which is already changing.
                                    switchCoordinator.SetCloseStateClose(exploitationModeSwitch.ExploitationModeId, (bool)e.NewValue);
                                }
                                else if (switchCoordinated != exploitationModeSwitch)
                                {
                                    switchCoordinated.SetCloseStateClose(exploitationModeSwitch.ExploitationModeId, (bool)e.NewValue);
                                }
                            }

                            // This is reset only after every member has been set, so nested
                            // notifications stay ignored for the whole loop. An exception thrown
                            // inside the loop would leave the flag set.
                            this.stateAlreadyChanging = false;
                            break;
                        default:
                            // Any coordinator type not handled above is rejected.
                            throw new ArgumentOutOfRangeException("sender");
                    }
                }
            }
        }

        private void unSubscribeToEvents(IExploitationSwitchCoordinated exploitationModeSwitch)
        {
            exploitationModeSwitch.SwitchStateChanging -= this.exploitationModeSwitch_SwitchStateChanging;
        }
        #endregion

        #region ISwitchCoordinated Implementation

        /// <summary>
        /// Gets or sets the parent switch coordinator.
        /// </summary>
        /// <value>The parent switch coordinator.</value>
        public ISwitchCoordinator ParentSwitchCoordinator
        {
            get
            {
                return this.parentSwitchCoordinator;
            }

            set
            {
                this.parentSwitchCoordinator = value;
            }
        }

        /// <summary>
        /// Gets or sets the root switch coordinator.
        /// </summary>
        /// <value>The root switch coordinator.</value>
        public ISwitchCoordinator RootSwitchCoordinator
        {
            get
            {
                return this.rootSwitchCoordinator;
            }

            set
            {
                this.rootSwitchCoordinator = value;
                // The new root is passed down to every member, including nested coordinators, so
                // the whole subtree shares one root.
                foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                {
                    switchCoordinated.RootSwitchCoordinator = value;
                }
            }
        }

        #endregion

        #region IExploitationModeSwitchComponent Implementation
        /// <summary>
        /// Gets the exploitation electrical property dictionary coordinator.
        /// </summary>
        /// <value>The exploitation electrical property dictionary.</value>
        public Collections.ExploitationModeComponentDictionary<ExploitationElectricalNetworkComponent> ExploitationElectricalComponentDictionary
        {
            get
            {
                // Returning null tells callers that this member is a coordinator and not a plain
                // switch. AddSwitchCoordinated and the subscribe methods depend on this.
                return null;
            }
        }

        /// <summary>
        /// Gets the Id of the exploitation Mode component coordinator.
        /// </summary>
        /// <value>
        /// <para>For ExploitationModeComponent, the Id is the same as ExploitationMode Id.</para>
        /// <para>For ExploitationModeCableComponent, the Id is the same as ExploitationMode Id:ElectricalNode Id of OriginNode of the cable.Element Id.</para>
        /// </value>
        public Guid Id
        {
            get
            {
                // A coordinator has no mode component id of its own.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Gets the exploitation mode ids.
        /// All exploitations mode of this coordinator.
        /// </summary>
        /// <value>The exploitation mode ids.</value>
        public Collection<Guid> ExploitationModeIdentifiers
        {
            get
            {
                // This collection is filled from the members' mode-added and mode-removed events
                // and is returned directly, not copied.
                return this.exploitationModeIdentifiers;
            }
        }
        #endregion       

        #region ISwitchCoordinator Implementation

        /// <summary>
        /// Occurs when [switch state changing].
        /// </summary>
        public event EventHandler<ExploitationModeCancelValueChangeEventArgs> SwitchStateChanging;

        /// <summary>
        /// Sets the switch coordinator close state close.
        /// </summary>
        /// <param name="exploitationModeId">The exploitation mode id.</param>
        /// <param name="closeState">if set to <see langword="true" />coordination close all switchCoordinated ; otherwise, coordination open all switchCoordinated .</param>
        public void SetCloseStateClose(Guid exploitationModeId, bool closeState)
        {
            if (this.SwitchCoordinatedToCoordinate.Count > 0)
            {
                switch (this.coordinatorType)
                {
                    case CoordinatorType.NoEffect:
                    case CoordinatorType.Inverter:
                        // NoEffect and Inverter groups drive only the first member. The event is
                        // raised only if that change flips the group state.
                        if (this.SwitchCoordinatedToCoordinate[0].IsClosed(exploitationModeId) != closeState)
                        {
                            bool currentState = this.IsClosed(exploitationModeId);
                            this.SwitchCoordinatedToCoordinate[0].SetCloseStateClose(exploitationModeId, closeState);
                            bool newState = this.IsClosed(exploitationModeId);
                            if (newState != currentState && this.SwitchStateChanging != null)
                            {
                                this.SwitchStateChanging(this, new ExploitationModeCancelValueChangeEventArgs(currentState, newState, exploitationModeId));
                            }
                        }                        

                        break;
                    case CoordinatorType.MutualSource:
                        bool oldState = this.IsClosed(exploitationModeId);
                        // MutualSource and Synchronized groups drive every member that differs
                        // from the requested state. Members already in that state are skipped, so
                        // they raise no events.
                        for (int i = 0; i < this.SwitchCoordinatedToCoordinate.Count; i++)
                        {
                            if (this.SwitchCoordinatedToCoordinate[i].IsClosed(exploitationModeId) != closeState)
                            {
                                this.SwitchCoordinatedToCoordinate[i].SetCloseStateClose(exploitationModeId, closeState);
                            }
                        }

                        bool newStateMutual = this.IsClosed(exploitationModeId);
                        // A single group event is raised after all members are set, and only if
                        // the overall state changed.
                        if (newStateMutual != oldState && this.SwitchStateChanging != null)
                        {
                            this.SwitchStateChanging(this, new ExploitationModeCancelValueChangeEventArgs(oldState, newStateMutual, exploitationModeId));
                        }

                        break;
                    case CoordinatorType.Synchronized:
                        bool currentStateSynchronized = this.IsClosed(exploitationModeId);
                        for (int i = 0; i < this.SwitchCoordinatedToCoordinate.Count; i++)
                        {
                            if (this.SwitchCoordinatedToCoordinate[i].IsClosed(exploitationModeId) != closeState)
                            {
                                this.SwitchCoordinatedToCoordinate[i].SetCloseStateClose(exploitationModeId, closeState);
                            }
                        }

                        bool newStateSynchronized = this.IsClosed(exploitationModeId);
                        if (newStateSynchronized != currentStateSynchronized && this.SwitchStateChanging != null)
                        {
                            this.SwitchStateChanging(this, new ExploitationModeCancelValueChangeEventArgs(currentStateSynchronized, newStateSynchronized, exploitationModeId));
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether [coordinate by root coordinator only].
        /// </summary>
        /// <value>
        ///   <see langword="true" /> if [coordinate by root coordinator only]; otherwise, <see langword="false" />.
        /// </value>
        public bool CoordinateByRootCoordinatorOnly { get { return false; } }

        /// <summary>
        /// Gets or sets the prioritary coordinator.
        /// </summary>
        /// <value>The prioritary coordinator.</value>        
        public ISwitchCoordinator PrioritaryCoordinator
        {
            get
            {
                return this.prioritaryCoordinator;
            }

            set
            {
                this.prioritaryCoordinator = value;
                foreach (ISwitchCoordinated switchCoordinated in this.SwitchCoordinatedToCoordinate)
                {
                    // The prioritary coordinator is passed down to every member. Switch handlers
                    // read it from their parent to decide whether to skip coordination.
                    switchCoordinated.PrioritaryCoordinator = value;
                }
            }
        }

        /// <summary>
        /// Gets the switchCoordinated to coordinate.
        /// </summary>
        /// <value>The switchCoordinated to coordinate.</value>
        public Collection<ISwitchCoordinated> SwitchCoordinatedToCoordinate
        {
            get
            {
                // Collection<T> wraps the backing list rather than copying it, so Add and Remove
                // through this property change the members. Each read allocates a new wrapper.
                return new Collection<ISwitchCoordinated>(this.switchCoordinatedToCoordinate);
            }
        }

        #endregion      
    }
}
