/*
 * Keeps one combined power value (cos phi, apparent, active and reactive power) in step with four
 * separately editable double properties, and remembers which two of them were entered by the user.
 * Writing Value pushes each changed component into its matching property. A change to one property
 * comes back through a PropertyChanged handler, which rebuilds the whole power from that property
 * and cos phi. The private coherence mode records which power is held fixed when cos phi is what
 * changes. The constructor must create the four properties before setting the mode and
 * subscribing, because both steps use them.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Mathematics;

    /// <summary>
    /// Complex power with electrical properties permit to consider that a block is active even if psi is null
    /// </summary>
    [Serializable]
    public class ComplexPowerWithElectricalProperties : IHasElectricalProperty, INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Each of the four DoubleElectricalProperty fields mirrors one component of _Value and is
        /// created once in the public constructor.
        /// </summary>
        private DoubleElectricalProperty _activePowerProperty;
        private DoubleElectricalProperty _apparentePowerProperty;
        private DoubleElectricalProperty _cosPhiProperty;
        /// <summary>
        /// A plain enum holding the current coherence mode, read and written only through
        /// PowerCoherenceMode.
        /// </summary>
        private PowerCoherenceModeEnumeration _powerCoherenceModeProperty;
        private DoubleElectricalProperty _reactivePowerProperty;
        /// <summary>
        /// The combined power that the four properties are kept consistent with.
        /// </summary>
        private ElectricalPower _Value;
        #endregion

        /// <summary>
        /// Leaves every field at its default, so none of the four properties exists and no handlers
        /// are attached.
        /// </summary>
        private ComplexPowerWithElectricalProperties(){}

        /// <summary>
        /// Initializes a new instance of the <see cref="ComplexPowerWithElectricalProperties"/> class.
        /// </summary>
        /// <param name="theAssemblyResources">The assembly resources.</param>
        /// <param name="theOwnerComponentType">Type of the owner component.</param>
        /// <param name="theOwnerObject">The owner object.</param>
        /// <param name="theCosPhiRatedPropertyKey">The cos phi rated property key.</param>
        /// <param name="theCosPhiRatedOwnerObjectPropertyName">Name of the cos phi rated owner object property.</param>
        /// <param name="theSrPropertyKey">The sr property key.</param>
        /// <param name="theSrOwnerObjectPropertyName">Name of the sr owner object property.</param>
        /// <param name="thePrPropertyKey">The pr property key.</param>
        /// <param name="thePrOwnerObjectPropertyName">Name of the pr owner object property.</param>
        /// <param name="theQrPropertyKey">The qr property key.</param>
        /// <param name="theQrOwnerObjectPropertyName">Name of the qr owner object property.</param>
        public ComplexPowerWithElectricalProperties(
            AbstractAssemblyResources theAssemblyResources,
            Type theOwnerComponentType,
            IHasElectricalProperty theOwnerObject,
            string theCosPhiRatedPropertyKey,
            string theCosPhiRatedOwnerObjectPropertyName,
            string theSrPropertyKey,
            string theSrOwnerObjectPropertyName,
            string thePrPropertyKey,
            string thePrOwnerObjectPropertyName,
            string theQrPropertyKey,
            string theQrOwnerObjectPropertyName)
        {
            // Only the combined value starts at Zero; the four properties are not written from it
            // here and keep whatever value they are constructed with until Value next changes.
            _Value = ElectricalPower.Zero;

            // All four properties share the same resources, owner type and owner object; only the
            // resource key and the owner property name differ between them.
            _cosPhiProperty = new DoubleElectricalProperty(
                theAssemblyResources,
                theCosPhiRatedPropertyKey,
                theOwnerComponentType,
                theOwnerObject,
                theCosPhiRatedOwnerObjectPropertyName);

            _apparentePowerProperty = new DoubleElectricalProperty(
                theAssemblyResources,
                theSrPropertyKey, 
                theOwnerComponentType,
                theOwnerObject,
                theSrOwnerObjectPropertyName);

            _activePowerProperty = new DoubleElectricalProperty(
                theAssemblyResources,
                thePrPropertyKey, theOwnerComponentType,
                theOwnerObject,
                thePrOwnerObjectPropertyName);

            _reactivePowerProperty = new DoubleElectricalProperty(
                theAssemblyResources,
                theQrPropertyKey,
                theOwnerComponentType,
                theOwnerObject,
                theQrOwnerObjectPropertyName);

            // Set through the property, not the field, so that ApparentPower and CosPhi get
            // HasBeenSetByDisplayValue = true and the other two get false; this needs the four
            // properties created above.
            PowerCoherenceMode = PowerCoherenceModeEnumeration.ModeApparentCosphi;

            // Subscribing last means none of the setup above reaches the handlers.
            SubscribeToElectricalPropertyValueChangedEvent();
        }

        /// <summary>
        /// Gets a value indicating whether this instance has electrical properties.
        /// </summary>
        /// <value>Always <c>true</c>.</value>
        public bool HasElectricalProperty
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the value test must be done in each property during coherence check.
        /// </summary>
        /// <value>Always <c>false</c>; setting it has no effect.</value>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get
            {
                return false;
            }
            // Writes are discarded, so any property whose owner is this object never runs its
            // TestValue step from its Value setter.
            set
            {
            }
        }

        /// <summary>
        /// Cleans all events of the electrical properties.
        /// </summary>
        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        /// <summary>
        /// Names the pair of properties the user is taken to have entered; the cos phi handler
        /// keeps that pair's power fixed when cos phi changes.
        /// </summary>
        private PowerCoherenceModeEnumeration PowerCoherenceMode
        {
            get
            {
                return _powerCoherenceModeProperty;
            }
            set
            {
                // Assigning the current mode again does nothing, so the HasBeenSetByDisplayValue
                // flags are only rewritten on a real mode change.
                if (_powerCoherenceModeProperty != value)
                {
                    // Each named mode flags its own power and CosPhi as set by display value and
                    // clears the other two; for example ModeActiveCosphi flags ActivePower and
                    // CosPhi and clears ApparentPower and ReactivePower.
                    switch (value)
                    {
                        case PowerCoherenceModeEnumeration.ModeApparentCosphi:
                            ApparentPower.HasBeenSetByDisplayValue = true;
                            CosPhi.HasBeenSetByDisplayValue = true;
                            ActivePower.HasBeenSetByDisplayValue = false;
                            ReactivePower.HasBeenSetByDisplayValue = false;
                            break;
                        case PowerCoherenceModeEnumeration.ModeActiveCosphi:
                            ActivePower.HasBeenSetByDisplayValue = true;
                            CosPhi.HasBeenSetByDisplayValue = true;
                            ApparentPower.HasBeenSetByDisplayValue = false;
                            ReactivePower.HasBeenSetByDisplayValue = false;
                            break;
                        case PowerCoherenceModeEnumeration.ModeReactiveCosphi:
                            ReactivePower.HasBeenSetByDisplayValue = true;
                            CosPhi.HasBeenSetByDisplayValue = true;
                            ApparentPower.HasBeenSetByDisplayValue = false;
                            ActivePower.HasBeenSetByDisplayValue = false;
                            break;
                        // Any other mode value clears all four flags.
                        default:
                            ApparentPower.HasBeenSetByDisplayValue = false;
                            CosPhi.HasBeenSetByDisplayValue = false;
                            ActivePower.HasBeenSetByDisplayValue = false;
                            ReactivePower.HasBeenSetByDisplayValue = false;
                            break;
                    }

                    _powerCoherenceModeProperty = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the electrical power.
        /// </summary>
        /// <value>The electrical power.</value>
        public ElectricalPower Value
        {
            get
            {
                return _Value;
            }

            set
            {
                // An equal power is a no-op: no property is written and no notification is raised.
                if (_Value != value)
                {
                    var oldElectricalValue = _Value;
                    // The field is updated before the properties are written, so if a property
                    // raises its Value change, its handler finds the new value already equal to
                    // the matching part of _Value and stops, instead of recomputing and recursing.
                    _Value = value;
                    // Only components that actually differ are pushed, so properties whose part is
                    // unchanged raise nothing.
                    if (_Value.CosPhi != oldElectricalValue.CosPhi)
                    {
                        CosPhi.Value = _Value.CosPhi;
                    }

                    if (_Value.ApparentPower != oldElectricalValue.ApparentPower)
                    {
                        this.ApparentPower.Value = _Value.ApparentPower;
                    }

                    if (_Value.ActivePower != oldElectricalValue.ActivePower)
                    {
                        ActivePower.Value = _Value.ActivePower;
                    }

                    if (_Value.ReactivePower != oldElectricalValue.ReactivePower)
                    {
                        ReactivePower.Value = _Value.ReactivePower;
                    }

                    // Raised once, after all changed components have been pushed to their
                    // properties.
                    OnPropertyChanged("Value");
                }
            }
        }

        /// <summary>
        /// Gets the cos phi property.
        /// </summary>
        /// <value>The cos phi property.</value>
        public DoubleElectricalProperty CosPhi
        {
            get
            {
                return _cosPhiProperty;
            }
        }

        /// <summary>
        /// Gets the apparent power property.
        /// </summary>
        /// <value>The apparent power property.</value>
        public DoubleElectricalProperty ApparentPower
        {
            get
            {
                return _apparentePowerProperty;
            }
        }
        
        /// <summary>
        /// Gets the active power property.
        /// </summary>
        /// <value>The active power property.</value>
        public DoubleElectricalProperty ActivePower
        {
            get
            {
                return _activePowerProperty;
            }
        }

        /// <summary>
        /// Gets the reactive power property.
        /// </summary>
        /// <value>The reactive power property.</value>
        public DoubleElectricalProperty ReactivePower
        {
            get
            {
                return _reactivePowerProperty;
            }
        }

        #region INotifyPropertyChanged members
        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Warns the developer if this object does not have a public property with
        /// the specified name. This method does not exist in a Release build.
        /// </summary>
        [Conditional("DEBUG")]
        [DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Verify that the property name matches a real,
            // public, instance property on this object.
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                string msg = "Invalid property name: " + propertyName;
                Debug.Fail(msg);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        protected void OnPropertyChanged(string propertyName)
        {
            // Without subscribers there is nothing to raise, and the event field is not
            // serialized.
            if (this.PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Each call adds another set of handlers, so calling it again after the constructor would
        /// make every handler run twice per change.
        /// </summary>
        internal void SubscribeToElectricalPropertyValueChangedEvent()
        {
            _cosPhiProperty.PropertyChanged += new PropertyChangedEventHandler(cosPhiDisplayValueProperty_PropertyChanged);
            _apparentePowerProperty.PropertyChanged += new PropertyChangedEventHandler(apparentDisplayValueProperty_PropertyChanged);
            _activePowerProperty.PropertyChanged += new PropertyChangedEventHandler(activeDisplayValueProperty_PropertyChanged);
            _reactivePowerProperty.PropertyChanged += new PropertyChangedEventHandler(reactiveDisplayValueProperty_PropertyChanged);
        }

        /// <summary>
        /// Rebuilds the power from the new cos phi while keeping the power chosen by the current
        /// mode; the mode itself is not changed here.
        /// </summary>
        private void cosPhiDisplayValueProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Notifications for other property names, such as flag changes, are ignored.
            if (e.PropertyName == "Value")
            {
                DoubleElectricalProperty doubleElectricalProperty = sender as DoubleElectricalProperty;
                if (doubleElectricalProperty != null)
                {
                    // Stops the echo from the Value setter, which has already stored this cos phi
                    // in _Value.
                    if (doubleElectricalProperty.Value != Value.CosPhi)
                    {
                        // For example in ModeActiveCosphi the current active power is kept and
                        // combined with the new cos phi.
                        if (this.PowerCoherenceMode == PowerCoherenceModeEnumeration.ModeActiveCosphi)
                        {
                            Value = ElectricalPower.CalculatePowerWithActiveCosphi(_Value.ActivePower, doubleElectricalProperty.Value);
                        }
                        else if (this.PowerCoherenceMode == PowerCoherenceModeEnumeration.ModeReactiveCosphi)
                        {
                            Value = ElectricalPower.CalculatePowerWithReactiveCosphi(_Value.ReactivePower, doubleElectricalProperty.Value);
                        }
                        else
                        {
                            // ModeApparentCosphi and any other mode fall through to keeping the
                            // apparent power.
                            Value = ElectricalPower.CalculatePowerWithApparentCosphi(_Value.ApparentPower, doubleElectricalProperty.Value);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the power from the new apparent power and the current cos phi, always switching
        /// to ModeApparentCosphi.
        /// </summary>
        private void apparentDisplayValueProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                DoubleElectricalProperty doubleElectricalProperty = sender as DoubleElectricalProperty;
                if (doubleElectricalProperty != null)
                {
                    // Checked before the value comparison, so an unchanged apparent value can
                    // still switch the mode when ApparentPower is flagged.
                    if (this.ApparentPower.HasBeenSetByDisplayValue && PowerCoherenceMode != PowerCoherenceModeEnumeration.ModeApparentCosphi)
                    {
                        this.PowerCoherenceMode = PowerCoherenceModeEnumeration.ModeApparentCosphi;
                    }

                    if (doubleElectricalProperty.Value != Value.ApparentPower)
                    {
                        // Unlike the active and reactive handlers, a real change switches the mode
                        // whether or not ApparentPower was flagged.
                        this.PowerCoherenceMode = PowerCoherenceModeEnumeration.ModeApparentCosphi;
                        Value = ElectricalPower.CalculatePowerWithApparentCosphi(doubleElectricalProperty.Value, _Value.CosPhi); ;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the power from the new active power and the current cos phi.
        /// </summary>
        private void activeDisplayValueProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                DoubleElectricalProperty doubleElectricalProperty = sender as DoubleElectricalProperty;
                if (doubleElectricalProperty != null)
                {
                    if (doubleElectricalProperty.Value != this.Value.ActivePower)
                    {
                        // The mode only switches when ActivePower is already flagged; otherwise
                        // the old mode stays, e.g. ModeApparentCosphi remains even though Value is
                        // now computed from the active power.
                        if (this.ActivePower.HasBeenSetByDisplayValue && PowerCoherenceMode != PowerCoherenceModeEnumeration.ModeActiveCosphi)
                        {
                            this.PowerCoherenceMode = PowerCoherenceModeEnumeration.ModeActiveCosphi;
                        }

                        // Uses _Value.CosPhi read before the assignment, so cos phi is kept and
                        // the other components are recomputed.
                        Value = ElectricalPower.CalculatePowerWithActiveCosphi(doubleElectricalProperty.Value, _Value.CosPhi);
                    }
                }
            }
        }

        /// <summary>
        /// Mirrors the active handler for reactive power: recompute from the new reactive power and
        /// the current cos phi.
        /// </summary>
        private void reactiveDisplayValueProperty_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                DoubleElectricalProperty doubleElectricalProperty = sender as DoubleElectricalProperty;
                if (doubleElectricalProperty != null)
                {
                    if (doubleElectricalProperty.Value != this.Value.ReactivePower)
                    {
                        // As with active power, the mode switches to ModeReactiveCosphi only when
                        // ReactivePower is already flagged.
                        if (this.ReactivePower.HasBeenSetByDisplayValue && PowerCoherenceMode != PowerCoherenceModeEnumeration.ModeReactiveCosphi)
                        {
                            this.PowerCoherenceMode = PowerCoherenceModeEnumeration.ModeReactiveCosphi;
                        }

                        Value = ElectricalPower.CalculatePowerWithReactiveCosphi(doubleElectricalProperty.Value, _Value.CosPhi);
                    }
                }
            }
        }
        #endregion
    }
}
