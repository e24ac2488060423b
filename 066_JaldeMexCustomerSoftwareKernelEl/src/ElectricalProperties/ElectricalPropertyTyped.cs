namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;

    /// <summary>
    /// The type of the property
    /// </summary>
    /// <typeparam name="TPropertyType">The type of the property type.</typeparam>
    [Serializable]
    public abstract partial class ElectricalPropertyTyped<TPropertyType> : ElectricalProperty
    {
        #region Fields
        private TPropertyType currentValue;
        private TPropertyType defaultValue;
        private bool hasDefaultValue;
        /// <summary>
        /// Not serialized, so it is false after deserialization. While true, the Value setter skips
        /// the lock check. It is set only inside try blocks whose finally clears it.
        /// </summary>
        [NonSerialized]
        private bool _isCurrentlyModifiedBySetDisplayValueProperty;
        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalPropertyTyped&lt;TPropertyType&gt;"/> class.
        /// </summary>
        protected ElectricalPropertyTyped()
        {

        }
        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalPropertyTyped&lt;TPropertyType&gt;"/> class.
        /// </summary>
        /// <param name="assemblyResources">The assembly resources.</param>
        /// <param name="key">The key.</param>
        /// <param name="type">The type.</param>
        /// <param name="ownerObject">The owner object.</param>
        /// <param name="ownerObjectPropertyName">Name of the owner object property.</param>
        protected ElectricalPropertyTyped(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ElectricalPropertyTyped&lt;TPropertyType&gt;"/> class.
        /// </summary>
        /// <param name="power10Ratio">The power10 ratio.</param>
        /// <param name="mksaUnit">The mksa unit.</param>
        internal ElectricalPropertyTyped(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Power10Ratio power10Ratio, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.MksaUnit mksaUnit)
            : base(power10Ratio, mksaUnit)
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets the value of the property.
        /// </summary>
        /// <value>The value.</value>
        protected TPropertyType CurrentValue { get => currentValue; set => currentValue = value; }

        /// <summary>
        /// Gets or sets the value by default of the property.
        /// </summary>
        /// <value>The default value.</value>
        public TPropertyType DefaultValue
        {
            get => defaultValue;
            set
            {
                // Assigning a default also turns HasDefaultValue on. Clearing HasDefaultValue
                // later keeps the stored default but makes WriteDefaultValue do nothing.
                this.defaultValue = value;
                this.hasDefaultValue = true;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has default value.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance has default value; otherwise, <c>false</c>.
        /// </value>
        public bool HasDefaultValue { get => hasDefaultValue; set => hasDefaultValue = value; }

        /// <summary>
        /// Gets or sets the value of the property.
        /// </summary>
        /// <value>The value to set in the current entity.</value>
        /// <exception cref="InvalidPropertyValueException">Updating a value is not allowed (Ex: Locked Property or Sizing result property)</exception>
        /// <exception cref="InvalidPropertyValueException">Value is invalid</exception>
        public TPropertyType Value
        {
            get
            {
                return this.currentValue;
            }
            set
            {
                // The display-entry and WriteValue paths set the guard first. Only a direct
                // assignment is refused on a locked property.
                if ((!this._isCurrentlyModifiedBySetDisplayValueProperty) && this.IsLocked)
                {
                    string message = null;
                    if (this.OwnerObject != null && this.OwnerObjectPropertyName != null)
                    {
                        message = ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.CannotModifyLockedValue", this.OwnerObject.ToString(), this.OwnerObjectPropertyName);
                    }
                    else
                    {
                        message = ElectricalEquipmentResources.Instance.Dictionary.GetString("Message.CannotModifyLockedValue", "unkown", this.GetType().Name);
                    }

                    throw new InvalidPropertyValueException(message);
                }

                // TestValue runs only while the owner's coherence-check flag is on, which
                // WriteValue arranges for the duration of the write.
                if (this.OwnerObject != null && this.OwnerObject.IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck)
                {
                    TestValue(value);
                }

                // Storage of the old value
                TPropertyType oldValue = this.currentValue;

                // Firing of the "BeforeValueChanging" event
                CancelValueChangeEventArgs before = new CancelValueChangeEventArgs(oldValue, value);
                // There is no equality test. Assigning the value already held still runs all three
                // events.
                this.OnBeforeValueChanging(before);

                // If "BeforeValueChanging" dispatched, we exit the modification without cancel the last modification
                if (before.Cancel)
                {
                    return;
                }

                // Change of the current value                
                this.CurrentValue = value;

                this.ManageUndefinedValueInValueList();

                try
                {
                    // Firing of the "ValueChanging" event.
                    CancelValueChangeEventArgs e = new CancelValueChangeEventArgs(oldValue);
                    // ValueChanging runs after the new value is stored. Handlers read the new
                    // value from Value and get the old one from the event args.
                    this.OnValueChanging(e);

                    // If "ValueChanging" dispatched, an exception is thrown to cancel the last modification
                    if (e.Cancel)
                    {
                        throw new InvalidPropertyValueException();
                    }
                }
                catch (Exception)
                {
                    // A cancel, or any exception from a handler, restores the old value and the
                    // undefined-value state. Listeners are then refreshed before the exception is
                    // rethrown.
                    CurrentValue = oldValue;

                    this.ManageUndefinedValueInValueList();

                    DispatchPropertyChanged();

                    // Throw the latest exception
                    throw;
                }

                // Firing of the "ValueChanged" event
                this.OnValueChanged();

            }
        }

        /// <summary>
        /// Gets the value of the current property.
        /// </summary>
        /// <value>The by delegate value.</value>
        protected TPropertyType ByDelegateValue
        {
            get { return this.currentValue; }
        }

        /// <summary>
        /// Gets or sets the sized value. This value doesn't change Value
        /// </summary>
        /// <value>The size value.</value>
        public TPropertyType SizedValue { get; set; }

        /// <summary>
        /// Update value AND SizedValue
        /// </summary>
        /// <param name="value">The value to update</param>
        public void UpdateValuesAfterSizing(TPropertyType value)
        {
            // SizedValue is stored first and always. Value follows only for properties that are
            // not read-only. That assignment still goes through the lock check, so on a locked
            // property it throws after SizedValue has already changed.
            this.SizedValue = value;
            if (base.InputMode != InputMode.ReadOnly)
            {
                this.Value = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Tests the value.
        /// </summary>
        /// <param name="valueToTest">The value to test.</param>
        protected virtual void TestValue(TPropertyType valueToTest)
        {
        }

        /// <summary>
        /// Manages the undefined value in value list.
        /// </summary>
        protected virtual void ManageUndefinedValueInValueList()
        {
        }

        /// <summary>
        /// Applies the power of ten ratio and the rounding of the display; a value without a ratio is
        /// returned as it is.
        /// </summary>
        protected virtual TPropertyType ApplyPower10RatioAndRouding(TPropertyType valueToConvert)
        {
            return valueToConvert;
        }

        /// <summary>
        /// Converts a value to the text displayed for it.
        /// </summary>
        protected virtual string ConvertToDisplayedValue(TPropertyType valueToConvert)
        {
            return Convert.ToString(ApplyPower10RatioAndRouding(valueToConvert), System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Sets the value of the current property from the keys given in parameters.
        /// </summary>
        /// <param name="value">The value to set in the current entity</param>
        /// <param name="displayValue">The display value (in string) to set in the current entity</param>
        protected void SetByDelegateValue(TPropertyType value, string displayValue)
        {
            // A null display value means nothing was entered, and the call does nothing.
            if (displayValue != null)
            {
                try
                {
                    // Block says "I know that my value and its display value are the same"
                    bool locked = false;
                    this._isCurrentlyModifiedBySetDisplayValueProperty = true;
                    // The flag is raised before the write so that change handlers, such as the
                    // power recalculation, treat this value as a user entry.
                    this.HasBeenSetByDisplayValue = true;
                    // The delegate writes the value itself and returns whether the property should
                    // be locked. Without a delegate, WriteValue handles automatic locking on its
                    // own, and locked stays false.
                    if (this.ChangePropertyDelegateToCall != null)
                    {
                        locked = this.ChangePropertyDelegateToCall(this.OwnerObject, this, value, displayValue);
                    }
                    else
                    {
                        // WriteValue clears the guard in its own finally. Any code placed after
                        // this call therefore runs with the lock check active again.
                        this.WriteValue(value);
                    }

                    // Locks only when automatic locking is enabled and the delegate asked for it.
                    if (this.IsAutomaticallyLockedBySetDisplayValue & locked)
                    {
                        this.WriteIsLockedValue(true);
                    }
                }
                finally
                {
                    this._isCurrentlyModifiedBySetDisplayValueProperty = false;
                }
            }
        }

        #endregion


        /// <summary>
        /// Read the value of the property.
        /// </summary>
        /// <returns>The value of the property</returns>
        public override object ReadValue()
        {
            return Value;
        }

        /// <summary>
        /// Write the value of the property.
        /// </summary>
        /// <param name="theValue">The value to  write</param>
        public override void WriteValue(object theValue)
        {
            WriteValueWithOrWithoutTest(theValue, true);
        }

        /// <summary>
        /// Write the value to the property without testing it (to be used out of CheckCoherenceAndComplete).
        /// </summary>
        /// <param name="theValue">The value to  write</param>
        public override void WriteValueWithoutValueTest(object theValue)
        {
            WriteValueWithOrWithoutTest(theValue, false);
        }

        private void WriteValueWithOrWithoutTest(object theValue, bool testValue)
        {
            // Records whether this call did the locking, so a failure unlocks only what this call
            // locked.
            bool wasLocked = false;
            try
            {
                // Block says "I know that my value and its display value are the same"
                _isCurrentlyModifiedBySetDisplayValueProperty = true;

                // Makes the Value setter call TestValue. WriteValueWithoutValueTest leaves it off.
                if (this.OwnerObject != null && testValue)
                {
                    this.OwnerObject.IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = true;
                }

                // Locks before the write; the guard set above lets the write through anyway.
                if (this.IsAutomaticallyLockedBySetDisplayValue && !this.IsLocked)
                {
                    this.WriteIsLockedValue(true);
                    wasLocked = true;
                }

                // The cast is inside the try. A value of the wrong type, or null where
                // TPropertyType is a value type, fails like any other write and undoes the
                // automatic lock.
                this.Value = (TPropertyType)theValue;
            }
            catch (Exception)
            {
                // This covers failures the Value setter does not roll back itself, such as a
                // TestValue rejection or a failed cast. Listeners re-read the stored value instead
                // of the rejected one.
                DispatchPropertyChanged();

                if (wasLocked)
                {
                    this.WriteIsLockedValue(false);
                }
                // Throw the latest exception
                throw;
            }
            finally
            {
                // Both flags are set back to false, not to their earlier state. A write nested in
                // another one ends the outer one's guard and test mode.
                _isCurrentlyModifiedBySetDisplayValueProperty = false;
                if (this.OwnerObject != null && testValue)
                {
                    this.OwnerObject.IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;
                }
            }
        }

        /// <summary>
        /// Sets the lock to the requested state before writing. As in WriteValue, the guard and the
        /// owner's test flag are on during the write.
        /// </summary>
        private void WriteValue(object theValue, bool isLocked)
        {
            bool wasLocked = this.IsLocked;

            try
            {
                // Block says "I know that my value and its display value are the same"
                this._isCurrentlyModifiedBySetDisplayValueProperty = true;
                if (this.OwnerObject != null)
                {
                    this.OwnerObject.IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = true;
                }

                this.WriteIsLockedValue(isLocked);
                this.Value = (TPropertyType)theValue;
            }
            catch
            {
                DispatchPropertyChanged();

                this.WriteIsLockedValue(wasLocked);

                // Throw the latest exception
                throw;
            }
            finally
            {
                this._isCurrentlyModifiedBySetDisplayValueProperty = false;
                if (this.OwnerObject != null)
                {
                    this.OwnerObject.IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;
                }
            }
        }


        /// <summary>
        /// Writes the default value
        /// </summary>
        public override void WriteDefaultValue()
        {
            if (this.HasDefaultValue)
            {
                // Goes through WriteValue, so the default is tested and may be locked
                // automatically like an entered value.
                this.WriteValue(this.defaultValue);
            }
        }

        /// <summary>
        /// Writes the default value
        /// </summary>
        protected void WriteDefaultValue(bool isLocked)
        {
            if (this.HasDefaultValue)
            {
                WriteValue(this.defaultValue, isLocked);
            }
        }

        /// <summary>
        /// Gets the invalid over maximum exception.
        /// </summary>
        /// <param name="valueToTest">The value to test.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="propertyShortLabel">The property short label.</param>
        /// <returns></returns>
        protected System.ArgumentOutOfRangeException GetOverMaximumException(TPropertyType valueToTest, TPropertyType maximum, string propertyShortLabel)
        {
            // Returns the exception without throwing it. The values appear converted for display,
            // and the parameter name is null.
            return new System.ArgumentOutOfRangeException(null, ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.Greater",
                                                                                              this.ConvertToDisplayedValue(valueToTest),
                                                                                              this.ConvertToDisplayedValue(maximum),
                                                                                              propertyShortLabel));
        }

        /// <summary>
        /// Gets the invalid under minimum exception.
        /// </summary>
        /// <param name="valueToTest">The value to test.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="propertyShortLabel">The property short label.</param>
        /// <returns></returns>
        protected System.ArgumentOutOfRangeException GetUnderMinimumException(TPropertyType valueToTest, TPropertyType minimum, string propertyShortLabel)
        {
            return new System.ArgumentOutOfRangeException(null, ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.Lower",
                                                                                              this.ConvertToDisplayedValue(valueToTest),
                                                                                              this.ConvertToDisplayedValue(minimum),
                                                                                              propertyShortLabel));                                                                                       
        }

        /// <summary>
        /// Gets the invalid over maximum strictly exception.
        /// </summary>
        /// <param name="valueToTest">The value to test.</param>
        /// <param name="maximum">The maximum.</param>
        /// <param name="propertyShortLabel">The property short label.</param>
        /// <returns></returns>
        protected System.ArgumentOutOfRangeException GetOverMaximumStrictlyException(TPropertyType valueToTest, TPropertyType maximum, string propertyShortLabel)
        {
            return new System.ArgumentOutOfRangeException(null, ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.GreaterStrictly",
                                                                                              this.ConvertToDisplayedValue(valueToTest),
                                                                                              this.ConvertToDisplayedValue(maximum),
                                                                                              propertyShortLabel));
        }

        /// <summary>
        /// Gets the invalid under minimum strictly exception.
        /// </summary>
        /// <param name="valueToTest">The value to test.</param>
        /// <param name="minimum">The minimum.</param>
        /// <param name="propertyShortLabel">The property short label.</param>
        /// <returns></returns>
        protected System.ArgumentOutOfRangeException GetUnderMinimumStrictlyException(TPropertyType valueToTest, TPropertyType minimum, string propertyShortLabel)
        {
            return new System.ArgumentOutOfRangeException(null, ElectricalEquipmentExceptionResources.GetString("Properties.Numeric.Value.Error.LowerStrictly",
                                                                                              this.ConvertToDisplayedValue(valueToTest),
                                                                                              this.ConvertToDisplayedValue(minimum),
                                                                                              propertyShortLabel));
        }

    }
}
