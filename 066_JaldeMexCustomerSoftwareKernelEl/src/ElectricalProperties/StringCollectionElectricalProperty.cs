namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using System.Xml;
    using System.Xml.XPath;
    using Exceptions;

    /// <summary>
    /// Represents a collection string electrical property.
    /// </summary>
    [Serializable]
    public class StringCollectionElectricalProperty : StringElectricalProperty, IListElectricalProperty<string>
    {
        
        /// <summary>
        /// Full list of allowed raw values, in file order; every check, lookup and value list reads
        /// this field, so replacing it changes what the property accepts.
        /// </summary>
        private List<string> stringCollectionItem;

        /// <summary>
        /// Live conductor values without "Multi_core"; filled only when Key is
        /// "EC.CBL.ATT.LiveConductorType".
        /// </summary>
        private List<string> stringTNCcollectionItem;

        /// <summary>
        /// For the live conductor key this is the same list instance as stringCollectionItem after
        /// loading, not a copy.
        /// </summary>
        private List<string> stringNonTNCcollectionItem;

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the StringCollectionElectricalProperty class.
        /// </summary>
        /// <param name="assemblyResources">The resources of the assembly which contains the property.</param>
        /// <param name="key">The key of the property.</param>
        /// <param name="type">The type of the value associated with the property.</param>
        /// <param name="ownerObject">The object which ownes the property.</param>
        /// <param name="ownerObjectPropertyName">The name of the owner object property.</param>
        public StringCollectionElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets the string collection item list of value, contained by this instance.
        /// </summary>
        /// <value>The list of value of type string.</value>
        protected List<string> StringCollectionItem
        {
            get
            {
                return this.stringCollectionItem;
            }

            set
            {
                this.stringCollectionItem = value;
            }
        }

        #endregion

        #region DisplayedValue

        /// <summary>
        /// Gets or sets the property value as string.
        /// </summary>
        public override string DisplayedValue
        {
            get
            {
                if (IsApplicable)
                {
                    return this.LocalizeValue(this.Value);
                }

                return string.Empty;
            }

            set
            {
                // When the property is not applicable, a null or empty displayed value (what the
                // getter gives then) is ignored instead of raising an error.
                if (!IsApplicable && string.IsNullOrEmpty(value))
                {
                    return;
                }

                if (value != null)
                {
                    // Maps the localized text back to its raw value; throws
                    // ArgumentOutOfRangeException when no allowed value localizes to it.
                    var rightValue = this.GetValueForDisplayedValue(value);

                    this.SetByDelegateValue(rightValue, value);
                }
            }
        }
        #endregion

        #region ValueList


        /// <summary>
        /// Gets a dictionary containing the list of possible values, mapped to their localization.
        /// </summary>
        /// <value>The property value list.</value>
        public Dictionary<string, string> ValueList
        {
            get
            {
                return GetValueList() as Dictionary<string, string>;
            }
        }

        #endregion

        #region ElectricalPropertyTyped<string> overloads

        /// <summary>
        /// Loads the minimum value settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
        {
        }

        /// <summary>
        /// Loads the maximum value settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
        {
        }

        /// <summary>
        /// Loads the value settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            // Needs LoadRangeValuesSettings to have run first, because stringCollectionItem is
            // read here and is null before that.
            var range = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");

            if (range != null)
            {
                var defaultValueAttribute = range.Attributes["defaultValue"];

                // A defaultValue attribute is used only when it is one of the allowed values;
                // otherwise the first allowed value is used.
                if (defaultValueAttribute != null && this.stringCollectionItem.Contains(defaultValueAttribute.Value))
                {
                    this.Value = defaultValueAttribute.Value;
                }
                else if (this.stringCollectionItem.Count > 0)
                {
                    this.Value = this.stringCollectionItem[0];
                }
            }

            // If there is no RangeValues node or the list is empty, the value set so far becomes
            // the default.
            this.DefaultValue = this.Value;
        }

        /// <summary>
        /// Stores the DefaultValue parameter version to the XmlFile
        /// </summary>
        public override void WriteDefaultValue()
        {
            base.WriteDefaultValue();
        }


        /// <summary>
        /// Loads the range values settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        {
            // Fresh lists on every load, so loading twice does not add duplicates.
            this.stringCollectionItem = new List<string>();
            this.stringTNCcollectionItem = new List<string>();
            this.stringNonTNCcollectionItem = new List<string>();

            var range = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");

            if (range != null)
            {
                foreach (XmlNode childNode in range.SelectNodes("Value"))
                {
                    this.stringCollectionItem.Add(childNode.InnerText);

                    // Every value except "Multi_core" goes to the TNC list, but only for the live
                    // conductor key.
                    if (this.Key.Equals("EC.CBL.ATT.LiveConductorType") && !childNode.InnerText.Equals("Multi_core"))
                    {
                        this.stringTNCcollectionItem.Add(childNode.InnerText);
                    }
                }

                if (this.Key.Equals("EC.CBL.ATT.LiveConductorType"))
                {
                    // Shares the instance, so later changes through UpdateAuthorizedValues also
                    // change the non-TNC list.
                    this.stringNonTNCcollectionItem = this.stringCollectionItem;
                }
            }
        }

        /// <summary>
        /// Tests if a value is correct.
        /// </summary>
        /// <param name="valueToTest">The value to test..</param>
        /// <exception cref="System.ArgumentNullException">throw if value is null.</exception>
        /// <exception cref="System.ArgumentOutOfRangeException">throw if value is out of range.</exception>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Value cannot be null, an exception is thrown.")]
        protected override void TestValue(string valueToTest)
        {
            if (valueToTest == null)
            {
                throw new ArgumentNullException(ElectricalEquipmentExceptionResources.GetString("Properties.StringCol.Value.Error.Null"));
            }

            // An empty allowed list accepts any non-null value.
            if (this.stringCollectionItem.Count > 0 && !this.stringCollectionItem.Contains(valueToTest.ToString()))
            {
                string errorMessage = GetMessageForPropertyValueOutOfRangeException(valueToTest, this.stringCollectionItem);

                throw new ArgumentOutOfRangeException("valueToTest", errorMessage);
            }
        }

        /// <summary>
        /// Adds or remove UndefinedValue in values list of ValueList
        /// </summary>
        protected override void ManageUndefinedValueInValueList()
        {
            bool valueIsUpdated = false;

            // Only these two keys get the Undefined entry added or removed; other keys are left
            // unchanged.
            if (this.Key == "EC.CMP.ATT.Polarity")
            {
                valueIsUpdated = this.AddRemoveUndefinedValue(PolarityEnumeration.Undefined.ToString());
            }
            else if (this.Key == "EC.CMP.ATT.SystemEarthingArrangement")
            {
                valueIsUpdated = this.AddRemoveUndefinedValue(SystemEarthingArrangementEnumeration.Undefined.ToString());
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Manages UndefinedValue regarding to current property value
        /// </summary>
        /// <param name="valueToCompare">the value that will be compared to the current property value</param>
        /// <returns>true if current value is updated</returns>
        private bool AddRemoveUndefinedValue(string valueToCompare)
        {
            bool valueIsUpdated = false;

            // Undefined is offered only while it is the current value. It is inserted first, and
            // removed again once another value is chosen.
            if (this.CurrentValue == valueToCompare)
            {
                if (!this.stringCollectionItem.Contains(valueToCompare))
                {
                    this.stringCollectionItem.Insert(0, valueToCompare);
                    // Passes a copy, because UpdateAuthorizedValues clears stringCollectionItem
                    // before adding the given values.
                    this.UpdateAuthorizedValues(this.stringCollectionItem.ToList(), this.CurrentValue);
                    valueIsUpdated = true;
                }
            }
            else if (this.stringCollectionItem.Contains(valueToCompare))
            {
                this.stringCollectionItem.Remove(valueToCompare);
                this.UpdateAuthorizedValues(this.stringCollectionItem.ToList(), this.CurrentValue);
                valueIsUpdated = true;
            }

            return valueIsUpdated;
        }
        #endregion

        #region DisplayedValue methods

        /// <summary>
        /// Gets the value based on the passed displayed value
        /// </summary>
        /// <param name="displayedValue">Displayed value name</param>
        /// <returns>Value</returns>
        protected virtual string GetValueForDisplayedValue(string displayedValue)
        {
            // An empty allowed list maps any displayed text to an empty string.
            if (this.stringCollectionItem.Count == 0)
            {
                return string.Empty;
            }

            string value = null;

            List<string> displayedValues = new List<string>();

            foreach (string currentValue in this.stringCollectionItem)
            {
                string localizedValue = this.LocalizeValue(currentValue);
                displayedValues.Add(localizedValue);

                if (localizedValue == displayedValue || (localizedValue == null && currentValue == displayedValue))
                {
                    value = currentValue;
                    break;
                }

                // A null displayed value matches the first raw value that has no localization.
                if (displayedValue == null && string.IsNullOrEmpty(localizedValue))
                {
                    value = currentValue;
                    break;
                }
            }

            if (value == null)
            {
                string errorMessage = GetMessageForPropertyValueOutOfRangeException(displayedValue, displayedValues);
                throw new ArgumentOutOfRangeException("displayedValue", errorMessage);
            }

            return value;
        }
        #endregion

        #region ValueList methods

        /// <summary>
        /// Gets the value list.
        /// </summary>
        /// <returns>The value mapping to modify.</returns>
        public override System.Collections.IDictionary GetValueList()
        {
            Dictionary<string, string> valuesMapping = new Dictionary<string, string>();
            string typeName = null;
            bool typeFound = false;

            for (int currentStringCollectionIndex = 0; currentStringCollectionIndex < this.stringCollectionItem.Count; currentStringCollectionIndex++)
            {
                // Walks from Type up its base types until a resource key exists for some item; the
                // first match fixes the type name used for all items.
                for (Type type = this.Type; type != typeof(object); type = type.BaseType)
                {
                    if (this.AssemblyResources.Dictionary.GetString(this.Key + "." + type.Name + "." + this.stringCollectionItem[currentStringCollectionIndex]) != null)
                    {
                        typeName = type.Name;
                        typeFound = true;
                        // Leaves both loops at once; only the first item that has a resource is
                        // needed.
                        goto forEnd;
                    }
                }
            }

        forEnd:
            for (int currentStringCollectionIndex = 0; currentStringCollectionIndex < this.stringCollectionItem.Count; currentStringCollectionIndex++)
            {
                if (typeFound)
                {
                    if (this.AssemblyResources.Dictionary.GetString(this.Key + "." + typeName + "." + this.stringCollectionItem[currentStringCollectionIndex]) == null)
                    {
                        // Items without a localization under the chosen type name show their raw
                        // value.
                        valuesMapping.Add(this.stringCollectionItem[currentStringCollectionIndex], this.stringCollectionItem[currentStringCollectionIndex]);
                    }
                    else
                    {
                        string valueDescription = this.AssemblyResources.Dictionary.GetString(this.Key + "." + typeName + "." + this.stringCollectionItem[currentStringCollectionIndex]);
                        valuesMapping.Add(this.stringCollectionItem[currentStringCollectionIndex], valueDescription);
                    }
                }
                else
                {
                    valuesMapping.Add(this.stringCollectionItem[currentStringCollectionIndex], this.stringCollectionItem[currentStringCollectionIndex]); 
                }
            }

            return valuesMapping;
        }

        /// <summary>
        /// Updates allowable value list.
        /// </summary>
        /// <param name="authorizedValues">Authorized value list.</param>
        /// <param name="defaultValue">Current default value.</param>
        public virtual void UpdateAuthorizedValues(List<string> authorizedValues, string defaultValue)
        {
            this.UpdateAuthorizedValues(authorizedValues, defaultValue, false);
        }

        public void SwapLiveConductorTypeList(Boolean toTnc)
        {
            if (toTnc)
            {
                // Shares the stored list instead of copying it, so later updates change that
                // stored list too.
                this.stringCollectionItem = this.stringTNCcollectionItem;
                // Moves to the first allowed value when the current one differs. Value must not be
                // null here, or Equals throws.
                if(this.ValueList.Keys.Any() && !Value.Equals(this.ValueList.Keys.First()))
                {
                    this.Value = this.ValueList.Keys.First();
                }
            }
            else
            {
                this.stringCollectionItem = this.stringNonTNCcollectionItem;
                if (this.ValueList.Keys.Any() && !Value.Equals(this.ValueList.Keys.First()))
                {
                    this.Value = this.ValueList.Keys.First();
                }
            }

            this.OnPropertyChanged("DisplayedValue");
            this.OnPropertyChanged("AllowedDisplayedValues");
        }

        /// <summary>
        /// Updates allowable value list.
        /// </summary>
        /// <param name="authorizedValues">Authorized value list.</param>
        /// <param name="defaultValue">Current default value.</param>
        /// <param name="changeInputMode">If true, the <see cref="InputMode"/> is automatically change (InputMode.List if more than one value or InputMode.Closed else).</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "authorizedValues cannot be null, if it is null, an exception is thrown.")]
        public virtual void UpdateAuthorizedValues(List<string> authorizedValues, string defaultValue, bool changeInputMode)
        {
            // The target list is cleared first, so passing this same list would empty it. That is
            // why callers pass ToList() copies.
            this.stringCollectionItem.Clear();
            this.stringCollectionItem.AddRange(authorizedValues);

            // Listeners are told the list changed before Value is set, so they already see the new
            // choices when the value changes.
            this.OnPropertyChanged("AllowedDisplayedValues");
            this.Value = defaultValue;

            if (changeInputMode)
            {
                // Zero or one value leaves nothing to choose, so input is closed.
                this.InputMode = authorizedValues.Count <= 1 ? InputMode.Closed : InputMode.List;
            }
        }

        #endregion

        /// <summary>
        /// Localize the current value.
        /// </summary>
        /// <param name="value">String to localize.</param>
        /// <returns>Created string. If key is not found, null is returned.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "value cannot be null, an exception is thrown. Moreover, the resource dictionary contains several entries with null key, so we cannot add a second one.")]
        [SuppressMessage("Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Application.LoadComponent(System.Uri)", Justification = "We do not want to localize all parameters")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidUncalledPrivateCode", Justification = "Multiple calls not seen by the code analysis.")]
        protected override string LocalizeValue(string value)
        {
            // Same type walk as GetValueList. Unlike the base class, this returns null when
            // nothing is found, not the raw value.
            for (Type type = this.Type; type != typeof(object); type = type.BaseType)
            {
                string description = this.AssemblyResources.Dictionary.GetString(this.Key + "." + type.Name + "." + value);
                if (description != null)
                {
                    return description;
                }
            }

            return null;
        }

        /// <summary>
        /// Gets if the value provided is allowed or not.
        /// </summary>
        /// <param name="value">The value to test.</param>
        /// <returns>True if the value is allowed, false otherwise.</returns>
        internal bool IsValueAllowed(string value)
        {
            // Case-sensitive exact match against the current allowed list.
            return this.stringCollectionItem.Contains(value);
        }
    }
}
