namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;

    using JaldeMex.CustomerSoftware.Kernel.Notifying;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

    /// <summary>
    /// Defines a manager that handles modification of synchronized 
    /// electrical component elements. Modifications commend by
    /// one in the manager can be replicated to the others 
    /// synchronized elements.
    /// </summary>
    [Serializable]
    public class SynchronizedElectricalComponentManager : ISynchronizedElectricalComponentManager
    {
        /// <summary>
        /// Defines the main element (the first element used to synchronize the others)
        /// of the synchronization.
        /// </summary>
        private ISynchronizedElectricalComponent mainSynchronizedElectricalComponent;

        /// <summary>
        /// Defines the collection of synchronized elements.
        /// </summary>
        private Collection<ISynchronizedElectricalComponent> synchronizedComponents;

        /// <summary>
        /// Defines a dictionary of electrical property key and boolean role mapping. 
        /// The synchronized modification actions will be propagated when the boolean value 
        /// is set to <b>false</b>.
        /// </summary>
        private Dictionary<string, bool> managedChangings;

        /// <summary>
        /// Defines a boolean value of synchronized calls. If the manager is handling 
        /// synchronization, the value will be <b>true</b>.
        /// </summary>
        private bool isSubCalling;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="SynchronizedElectricalComponentManager"/> class.
        /// </summary>
        public SynchronizedElectricalComponentManager()
        {
            // Holds every component added to the group, including the main one; its count drives
            // the reset of the main component on removal.
            this.synchronizedComponents = new Collection<ISynchronizedElectricalComponent>();
            // Keyed by synchronized property key. A true value marks a key whose change is being
            // propagated right now, so nested change events for that key are not propagated again.
            this.managedChangings = new Dictionary<string, bool>();
        }

        /// <summary>
        /// Adds the synchronized electrical component.
        /// </summary>
        /// <param name="synchronizedElectricalComponent">The synchronized electrical component.</param>
        /// <param name="exploitationModeId">The identifier of the mode of exploitation.</param>
        /// <returns>
        /// The list of the locked properties in the synchronized elements (used to ignore
        /// setting values on these locked properties).
        /// </returns>
        public Collection<ElectricalProperty> AddSynchronizedElectricalComponent(
            ISynchronizedElectricalComponent synchronizedElectricalComponent, 
            Guid exploitationModeId)
        {
            // Filled only with properties that were locked on the added component but unlocked on
            // the main one; the caller uses it to skip writing values to them.
            Collection<ElectricalProperty> lockedProperties = new Collection<ElectricalProperty>();

            //// Initialization 
            if (this.mainSynchronizedElectricalComponent == null)
            {
                // The first component added becomes the reference. Every later component copies
                // its values and lock states from the current reference.
                this.mainSynchronizedElectricalComponent = synchronizedElectricalComponent;
            }

            foreach (KeyValuePair<string, ElectricalProperty> synchronizedElectricalProperty 
                in synchronizedElectricalComponent.SynchronizedElectricalProperties)
            {
                // Each key of the added component must also exist in the main component's
                // dictionary, otherwise the indexer below throws KeyNotFoundException.
                ElectricalProperty currentProperty = synchronizedElectricalProperty.Value;

                //// Store the properties that will be ignored by synchronization
                bool mainLockedState = this.mainSynchronizedElectricalComponent
                    .SynchronizedElectricalProperties[synchronizedElectricalProperty.Key].IsLocked;
                // A property locked locally but unlocked on the main component will be forced
                // unlocked below, so it is reported to the caller before that happens.
                if (currentProperty.IsLocked && !mainLockedState)
                {
                    // The same ElectricalProperty instance is returned, so by the time the caller
                    // reads it, its value and lock state already match the main component.
                    lockedProperties.Add(currentProperty);
                }

                //// Set value
                currentProperty.WriteValue(
                    this.mainSynchronizedElectricalComponent.SynchronizedElectricalProperties[synchronizedElectricalProperty.Key].ReadValue());

                //// Withdraw the event when synchronizing
                currentProperty.WriteIsLockedValue(mainLockedState);

                // Subscribed after the value and lock have been copied, so that initial alignment
                // does not fire the manager's own propagation. A component added twice is
                // subscribed twice.
                currentProperty.PreviewValueChanging +=
                    new EventHandler<CancelValueChangeEventArgs>(this.electricalProperty_BeforeValueChanging);

                // Keys are shared across components, so only the first component to bring a key
                // registers it as not currently propagating.
                if (!this.managedChangings.ContainsKey(synchronizedElectricalProperty.Key))
                {
                    this.managedChangings.Add(synchronizedElectricalProperty.Key, false);
                }
            }

            // A transformer also takes the main one's alternate result, which a change hands on below, so that the
            // Ukr, Pr, Uit0 and no-load voltage it took are kept from its choice.
            PowerTransformer transformer = synchronizedElectricalComponent as PowerTransformer;
            PowerTransformer mainTransformer = this.mainSynchronizedElectricalComponent as PowerTransformer;
            if (transformer != null && transformer.IsAlternateResult != mainTransformer.IsAlternateResult)
            {
                transformer.WriteIsAlternateResult(mainTransformer.IsAlternateResult);
            }

            // A cable also takes the main one's method of installation, which a change hands on below, so that it is
            // sized on the installation chosen before the join.
            Cable cable = synchronizedElectricalComponent as Cable;
            Cable mainCable = this.mainSynchronizedElectricalComponent as Cable;
            if (cable != null && cable != mainCable)
            {
                mainCable.MethodOfInstallation.CopyTo(cable.MethodOfInstallation);
            }

            //// Add electrical transformer technical and calculation mode event
            IPreviewValueChanging previewValueChangingGroup = 
                synchronizedElectricalComponent as IPreviewValueChanging;
            // Only components that expose a group-level preview event and declare non-electrical
            // synchronized properties take part in cable installation and transformer flag
            // synchronization.
            if (previewValueChangingGroup != null && 
                synchronizedElectricalComponent.SynchronizedNonElectricalProperties != null &&
                synchronizedElectricalComponent.SynchronizedNonElectricalProperties.Count > 0)
            {
                // Because the generator returns null for SynchronizedNonElectricalProperties, it
                // never subscribes here.
                previewValueChangingGroup.PreviewValueChanging +=
                    new EventHandler<CancelValueChangeEventArgs>(this.previewValueChanging_BeforeValueChanging);
            }

            //// Add synchronizable element
            this.synchronizedComponents.Add(synchronizedElectricalComponent);
            // Set last, so the component only points to this manager once it is fully wired into
            // the group.
            synchronizedElectricalComponent.ParentManager = this;
            // Empty when the added component is the first one, because it is compared against
            // itself.
            return lockedProperties;
        }

        /// <summary>
        /// Removes the synchronized electrical component.
        /// </summary>
        /// <param name="synchronizedElectricalComponent">The synchronized electrical component.</param>
        public void RemoveSynchronizedElectricalComponent(ISynchronizedElectricalComponent synchronizedElectricalComponent) 
        {
            //// Remove manager event
            foreach (ElectricalProperty synchronizedElectricalProperty 
                in synchronizedElectricalComponent.SynchronizedElectricalProperties.Values)
            {
                // Removing a new delegate for the same target and method detaches the handler that
                // AddSynchronizedElectricalComponent attached.
                synchronizedElectricalProperty.PreviewValueChanging -=
                    new EventHandler<CancelValueChangeEventArgs>(this.electricalProperty_BeforeValueChanging);
            }

            // Uses the same conditions as registration, so only a handler that was actually
            // attached is removed.
            IPreviewValueChanging previewValueChangingGroup =
                synchronizedElectricalComponent as IPreviewValueChanging;
            if (previewValueChangingGroup != null &&
                synchronizedElectricalComponent.SynchronizedNonElectricalProperties != null &&
                synchronizedElectricalComponent.SynchronizedNonElectricalProperties.Count > 0)
            {
                previewValueChangingGroup.PreviewValueChanging -=
                    new EventHandler<CancelValueChangeEventArgs>(this.previewValueChanging_BeforeValueChanging);
            }   

            //// Remove synchronizable element
            this.synchronizedComponents.Remove(synchronizedElectricalComponent);
            // The key entries in managedChangings stay, so keys brought only by a removed
            // component remain registered.
            synchronizedElectricalComponent.ParentManager = null;

            // Once the group is empty, the next component added becomes the new reference for
            // values and locks.
            if (this.synchronizedComponents.Count == 0)
            {
                this.mainSynchronizedElectricalComponent = null;
            }
            // If the group is not empty, a removed main component is replaced by the first
            // remaining component.
            else if (this.mainSynchronizedElectricalComponent == synchronizedElectricalComponent)
            {
                this.mainSynchronizedElectricalComponent = this.synchronizedComponents[0];
            }
        }

        /// <summary>
        /// Determines whether the specified sender synchronize the sub call.
        /// </summary>
        /// <param name="sender">The sender of the call.</param>
        /// <param name="e">The changed properties event args.</param>
        private void previewValueChanging_BeforeValueChanging(object sender, CancelValueChangeEventArgs e)
        {
            // The whole group shares one reentrancy guard. Writes made to other members while
            // propagating would raise this event again and loop without it.
            if (!this.isSubCalling)
            {
                try
                {
                    // Set before any copy is made and cleared in finally, so an exception during
                    // propagation cannot leave the group permanently blocked.
                    isSubCalling = true;
                    
                    // Property names are matched as literal strings, so renaming the source
                    // property silently stops this propagation.
                    if (e.PropertyName == "MethodOfInstallation")
                    {
                        Neutral.MethodOfInstallation.CableMethodOfInstallation newMIValue =
                            e.NewValue as Neutral.MethodOfInstallation.CableMethodOfInstallation;
                        // A new value that is not a CableMethodOfInstallation, or is null, is
                        // ignored and no other cable is changed.
                        if (newMIValue != null)
                        {
                            foreach (ISynchronizedElectricalComponent synchronizedElectricalComponent in this.synchronizedComponents)
                            {
                                Cable currentCable = synchronizedElectricalComponent as Cable;
                                // The sender is skipped because it applies its own new value.
                                // Members that are not cables are not affected.
                                if (synchronizedElectricalComponent != sender && currentCable != null)
                                {
                                    // The content is copied into each cable's own installation
                                    // object, so the cables do not end up sharing one instance.
                                    newMIValue.CopyTo(currentCable.MethodOfInstallation);
                                }
                            }
                        }
                    }
                    else if (e.PropertyName == "IsAlternateResult")
                    {
                        // This unboxing cast throws if NewValue is null or not a bool.
                        bool newIsAlternateStateValue = (bool)e.NewValue;
                        foreach (ISynchronizedElectricalComponent synchronizedElectricalComponent in this.synchronizedComponents)
                        {
                            PowerTransformer currentTransformer = synchronizedElectricalComponent as PowerTransformer;
                            if (synchronizedElectricalComponent != sender && currentTransformer != null)
                            {
                                // Written through WriteIsAlternateResult rather than a setter that
                                // fires events, so no other preview events are raised.
                                currentTransformer.WriteIsAlternateResult(newIsAlternateStateValue);
                            }
                        }
                    }
                }
                finally
                {
                    // Without this reset, no further change anywhere in the group would ever
                    // propagate.
                    this.isSubCalling = false;
                }
            }
        }

        /// <summary>
        /// Gets the number of synchronized elements in the synchronized group.
        /// </summary>
        /// <value>The number of synchronized component.</value>
        public int Count 
        {
            get
            {
                // Counts every component, the main one included.
                return this.synchronizedComponents.Count;
            }
        }

        /// <summary>
        /// Occurs when property value is changing.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The cancel value changing event args.</param>
        private void electricalProperty_BeforeValueChanging(object sender, CancelValueChangeEventArgs e)
        {
            // Events from senders that are not ElectricalProperty are swallowed, but the guard is
            // still taken for the duration of the call.
            ElectricalProperty eventSender = sender as ElectricalProperty;
            if (!this.isSubCalling)
            {
                try
                {
                    this.isSubCalling = true;

                    if (eventSender != null)
                    {
                        ISynchronizedElectricalComponent ownerObject = eventSender.OwnerObject as ISynchronizedElectricalComponent;
                        string exploitationModeString = string.Empty;
                        // The lookup key is the property key plus the owner's exploitation mode
                        // identifier. With Guid.Empty the suffix is empty and the plain key is
                        // used, which matches how AddSynchronizedElectricalComponent registers
                        // keys.
                        if (ownerObject != null && ownerObject.ExploitationModeIdentifier != Guid.Empty)
                        {
                            exploitationModeString = ownerObject.ExploitationModeIdentifier.ToString();
                        }

                        // Keys that were never registered are not propagated. A key already
                        // flagged true is in the middle of a propagation, so it is skipped.
                        if (this.managedChangings.ContainsKey(eventSender.Key + exploitationModeString) &&
                            !this.managedChangings[eventSender.Key + exploitationModeString])
                        {
                            try
                            {
                                // Marked as propagating before any write, and reset in finally
                                // even if a delegate throws.
                                this.managedChangings[eventSender.Key + exploitationModeString] = true;

                                // Lock changes are applied to every member that holds the key,
                                // including the sender, which receives its new lock state too.
                                if (string.Equals(e.PropertyName, "IsLocked"))
                                {
                                    foreach (ISynchronizedElectricalComponent synchronizedComponent in this.synchronizedComponents)
                                    {
                                        if (synchronizedComponent.SynchronizedElectricalProperties.ContainsKey(eventSender.Key + exploitationModeString))
                                        {
                                            ElectricalProperty currentElectricalProperty =
                                                synchronizedComponent.SynchronizedElectricalProperties[eventSender.Key + exploitationModeString];
                                            // A component-specific callback takes precedence so
                                            // that the owner can react to the lock change;
                                            // otherwise the raw lock value is written without
                                            // events.
                                            if (currentElectricalProperty.ChangePropertyIsLockedDelegateToCall != null)
                                            {
                                                // This cast throws if the new value for IsLocked is
                                                // not a bool.
                                                currentElectricalProperty.ChangePropertyIsLockedDelegateToCall(
                                                    currentElectricalProperty, (bool)e.NewValue);
                                            }
                                            else
                                            {
                                                currentElectricalProperty.WriteIsLockedValue((bool)e.NewValue);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Read before any writes, so each target ends up with the
                                    // sender's lock state rather than whatever a delegate leaves
                                    // behind.
                                    bool isLocked = eventSender.IsLocked;

                                    //// Synchronize the propagations
                                    foreach (ISynchronizedElectricalComponent synchronizedComponent in this.synchronizedComponents)
                                    {
                                        if (synchronizedComponent.SynchronizedElectricalProperties.ContainsKey(eventSender.Key + exploitationModeString))
                                        {
                                            ElectricalProperty currentElectricalProperty =
                                                synchronizedComponent.SynchronizedElectricalProperties[eventSender.Key + exploitationModeString];

                                            bool sameDisplayValues = false;
                                            // Values are compared through their string forms. For
                                            // example 1.50 and 1.5 as doubles both give "1.5" and
                                            // are treated as equal, so nothing is written.
                                            if (currentElectricalProperty.ReadValue() != null && e.NewValue != null)
                                            {
                                                sameDisplayValues = (currentElectricalProperty.ReadValue().ToString() == e.NewValue.ToString());
                                            }

                                            // The sender is skipped because it is applying the
                                            // change itself.
                                            if (currentElectricalProperty != eventSender && !sameDisplayValues)
                                            {
                                                // The flag is cleared while the value is written, so
                                                // that setting the display value does not auto-lock
                                                // the target, and it is restored afterwards.
                                                bool setDisplayValueCaller = currentElectricalProperty.IsAutomaticallyLockedBySetDisplayValue;
                                                currentElectricalProperty.IsAutomaticallyLockedBySetDisplayValue = false;
                                                // When ChangePropertyDelegateToCall is set, a null
                                                // new value is passed with an empty display
                                                // string.
                                                if (currentElectricalProperty.ChangePropertyDelegateToCall != null)
                                                {
                                                    // Affect change
                                                    currentElectricalProperty.ChangePropertyDelegateToCall(currentElectricalProperty.OwnerObject, currentElectricalProperty, e.NewValue, Convert.ToString(e.NewValue));
                                                }
                                                else
                                                {
                                                    currentElectricalProperty.WriteValue(e.NewValue);
                                                }

                                                // Reset the lock mode
                                                currentElectricalProperty.WriteIsLockedValue(isLocked);

                                                // Retain reverse AfterModification event trigger
                                                currentElectricalProperty.IsAutomaticallyLockedBySetDisplayValue = setDisplayValueCaller;
                                            }
                                        }
                                    }
                                }
                            }
                            finally
                            {
                                // Setting the flag back to false lets the next user change on this
                                // key propagate again.
                                this.managedChangings[eventSender.Key + exploitationModeString] = false;
                            }
                        }
                    }
                }
                finally
                {
                    // Shared with the non-electrical handler, so a failure in one cannot block the
                    // other.
                    this.isSubCalling = false;
                }
            }
        }
    }
}
