namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Text;
    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using System.Xml;
    using System.Xml.XPath;
    using System.Linq;
    /// <summary>
    /// Represents a hashtable string electrical property.
    /// </summary>
    [Serializable]
    [SuppressMessage("Performance", "CA1806:DoNotIgnoreMethodResults", Justification = ".")]
    public class StringHashtableElectricalProperty : StringElectricalProperty, IListElectricalProperty<string>
    {
        /// <summary>
        /// Maps each linked property value to its default value for this property.
        /// </summary>
        private Hashtable defaultstringCollectionHastableItem;
        /// <summary>
        /// Maps each linked property value (its ToString text) to a List&lt;string&gt; of allowed
        /// values.
        /// </summary>
        private Hashtable stringCollectionHastableItem;
        /// <summary>
        /// Filled only for "EC.CBL.ATT.PEConductorType", and omits "IncludedPE" under "Multi_core".
        /// </summary>
        private Hashtable stringCollectionHastableItemForTNC_OnePhase;
        /// <summary>
        /// Refers to the same table as stringCollectionHastableItem after loading, not a copy.
        /// </summary>
        private Hashtable stringCollectionHastableItemForNotTNC_OnePhase;
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the StringHashtableElectricalProperty class.
        /// </summary>
        /// <param name="assemblyResources">The resources of the assembly which contains the property.</param>
        /// <param name="key">The key of the property.</param>
        /// <param name="type">The type of the value associated with the property.</param>
        /// <param name="ownerObject">The object which ownes the property.</param>
        /// <param name="ownerObjectPropertyName">The name of the owner object property.</param>
        public StringHashtableElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        #endregion

        #region Protected properties

        /// <summary>
        /// Gets the string collection item list of value, contained by this instance.
        /// </summary>
        /// <value>The list of value of type string.</value>
        protected Hashtable StringCollectionHastableItem
        {
            get
            {
                return this.stringCollectionHastableItem;
            }

            set
            {
                this.stringCollectionHastableItem = value;
            }
        }

        protected Hashtable DefaultstringCollectionHastableItem
        {
            get
            {
                return this.defaultstringCollectionHastableItem;
            }

            set
            {
                this.defaultstringCollectionHastableItem = value;
            }
        }

        #endregion

        #region HasAllowedValueList

        /// <summary>
        /// Gets a value indicating whether at least one value is allowed or not.
        /// </summary>
        public bool HasAllowedValueList
        {
            get
            {
                return this.stringCollectionHastableItem.Count > 0;
            }
        }

        #endregion

        #region LinkedElectricalProperty

        /// <summary>
        /// Gets or sets the linked property.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Value cannot be null, it cannot happen as GetValueForKey can only return existing, non null values.")]
        public override ElectricalProperty LinkedElectricalProperty
        {
            get
            {
                return base.LinkedElectricalProperty;
            }

            set
            {
                ElectricalProperty previousLinkedProperty = base.LinkedElectricalProperty;
                if (!(previousLinkedProperty is null))
                {
                    previousLinkedProperty.ValueChanged -= this.LinkedElectricalProperty_ValueChanged;
                }

                base.LinkedElectricalProperty = value;
                // Subscribes once to the current linked property; the previous one is released
                // above.
                this.LinkedElectricalProperty.ValueChanged += this.LinkedElectricalProperty_ValueChanged;

                // A default is derived only when no value is set yet, so an existing value is
                // kept.
                if (this.Value == null)
                {
                    this.SetValueAccordingToLinkedProperty();
                }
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
                return this.LocalizeValue(this.Value);
            }

            set
            {
                if (value != null)
                {
                    string rightValue = GetValueForDisplayedValue(value);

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
            // Depends on LoadRangeValuesSettings having filled the table. Every list must have at
            // least one item, or [0] throws.
            foreach (string key in this.stringCollectionHastableItem.Keys)
            {
                string value = (this.stringCollectionHastableItem[key] as List<string>)[0];
                // The key is placed inside the XPath literal as-is; a key containing an apostrophe
                // makes the expression invalid.
                XmlNode range = ((XmlNode)propertyNode).SelectSingleNode("RangeValues[@value='" + key + "']");

                if (range != null)
                {
                    XmlNode attribute = range.SelectSingleNode("@defaultValue");
                    if (attribute != null)
                    {
                        value = attribute.InnerText;
                    }
                }

                this.defaultstringCollectionHastableItem.Add(key, value);
            }
        }

        /// <summary>
        /// Loads the range values settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        {
            this.stringCollectionHastableItem = new Hashtable();
            this.stringCollectionHastableItemForTNC_OnePhase = new Hashtable();
            // The defaults table is also recreated here, so value settings must be loaded after
            // range settings.
            this.defaultstringCollectionHastableItem = new Hashtable();
            XmlNodeList rangeValuesList = ((XmlNode)propertyNode).SelectNodes("RangeValues");
            if (rangeValuesList != null)
            {
                foreach (XmlNode node in rangeValuesList)
                {
                    // Each RangeValues node needs a value attribute. A missing one throws here,
                    // and a repeated one throws on Hashtable.Add.
                    string linkedPropertyValue = node.SelectSingleNode("@value").InnerText;

                    XmlNodeList valueList = node.SelectNodes("Value");
                    var valueStringList = new List<string>();
                    var valueTNCConductorList = new List<string>();

                    foreach (XmlNode childNode in valueList)
                    {
                        valueStringList.Add(childNode.InnerText);
                        // Under "Multi_core" only "IncludedPE" is left out; every other
                        // combination is kept.
                        if (!linkedPropertyValue.Equals("Multi_core", StringComparison.InvariantCulture) || !childNode.InnerText.Equals("IncludedPE", StringComparison.InvariantCulture))
                        {
                            valueTNCConductorList.Add(childNode.InnerText);
                        }
                    }

                    stringCollectionHastableItem.Add(linkedPropertyValue, valueStringList);
                    if (this.Key.Equals("EC.CBL.ATT.PEConductorType",StringComparison.InvariantCulture))
                    {
                        stringCollectionHastableItemForTNC_OnePhase.Add(linkedPropertyValue, valueTNCConductorList);
                    }
                }
            }
            // Same table instance. Swapping back restores it, but the non-TNC state is never
            // copied.
            stringCollectionHastableItemForNotTNC_OnePhase = stringCollectionHastableItem;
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
            if (!(this.LinkedElectricalProperty is null))
            {
                if (this.stringCollectionHastableItem.Count > 0)
                {
                    // A linked value with no entry gives null here and makes Contains throw.
                    List<string> stringCollectionItem = this.stringCollectionHastableItem[this.LinkedElectricalProperty.ToString()] as List<string>;

                    // valueToTest must not be null; null throws before the range check.
                    if (!stringCollectionItem.Contains(valueToTest.ToString()))
                    {
                        string errorMessage = GetMessageForPropertyValueOutOfRangeException(valueToTest, stringCollectionItem);

                        throw new ArgumentOutOfRangeException("valueToTest", errorMessage);
                    }
                }
            }
        }

        #endregion

        #region DisplayedValue methods

        /// <summary>
        /// Gets the value based on the passed displayed value
        /// </summary>
        /// <param name="displayedValue">Displayed value name</param>
        /// <returns>Value</returns>
        protected string GetValueForDisplayedValue(string displayedValue)
        {
            // With no linked property or no ranges, any displayed text maps to an empty string.
            if ((this.LinkedElectricalProperty is null) || (this.stringCollectionHastableItem.Count == 0))
            {
                return string.Empty;
            }

            string value = null;
            List<string> displayedValues = new List<string>();
            foreach (string currentValue in (List<string>)this.stringCollectionHastableItem[this.LinkedElectricalProperty.ToString()])
            {
                string localizedValue = LocalizeValue(currentValue);
                displayedValues.Add(localizedValue);

                if (localizedValue == displayedValue)
                {
                    value = currentValue;
                    break;
                }
            }

            // Also rejects a match whose raw value is empty.
            if(string.IsNullOrEmpty(value))
            {
                string errorMessage = GetMessageForPropertyValueOutOfRangeException(displayedValue, displayedValues);
                throw new ArgumentOutOfRangeException("displayedValue", errorMessage);
            }

            return value;
        }
        #endregion

        #region ValueList methods

        public void SwapPeConductorTypeList(Boolean toTnc)
        {
            if (toTnc)
            {
                // Only the TNC direction resets the value. Going back keeps the current value,
                // which is still in the fuller list.
                this.stringCollectionHastableItem = this.stringCollectionHastableItemForTNC_OnePhase;
                if (this.ValueList.Keys.Any() && !Value.Equals(this.ValueList.Keys.First()))
                {
                    this.Value = this.ValueList.Keys.First();
                }
            }
            else
            {
                this.stringCollectionHastableItem = this.stringCollectionHastableItemForNotTNC_OnePhase;
            }

            this.OnPropertyChanged("DisplayedValue");
            this.OnPropertyChanged("AllowedDisplayedValues");
        }

        /// <summary>
        /// Gets the value list.
        /// </summary>
        /// <returns>The value mapping to modify.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "linkedProperty cannot be null, if it is null, an exception is thrown.")]
        public override System.Collections.IDictionary GetValueList()
        {
            Dictionary<string, string> valuesMapping = new Dictionary<string, string>();

            string typeName = null;
            // Needs a linked property whose ToString text is a key in the table; otherwise the
            // list is null and Count throws.
            List<string> stringCollectionItem = this.stringCollectionHastableItem[this.LinkedElectricalProperty.ToString()] as List<string>;

            for (int currentStringCollectionIndex = 0; currentStringCollectionIndex < stringCollectionItem.Count; currentStringCollectionIndex++)
            {
                for (Type type = this.Type; type != typeof(object); type = type.BaseType)
                {
                    if (this.AssemblyResources.Dictionary.GetString(this.Key + "." + type.Name + "." + stringCollectionItem[currentStringCollectionIndex]) != null)
                    {
                        typeName = type.Name;
                        goto forEnd;
                    }
                }
            }

        forEnd:
            for (int currentStringCollectionIndex = 0; currentStringCollectionIndex < stringCollectionItem.Count; currentStringCollectionIndex++)
            {
                // If no item has a resource, typeName stays null and every display text comes back
                // as null.
                valuesMapping.Add(stringCollectionItem[currentStringCollectionIndex], this.AssemblyResources.Dictionary.GetString(this.Key + "." + typeName + "." + stringCollectionItem[currentStringCollectionIndex]));
            }

            return valuesMapping;
        }

        #endregion

        /// <summary>
        /// Localize the current value.
        /// </summary>
        /// <param name="value">String to localize.</param>
        /// <returns>Created string. If key is not found, null is returned.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "value cannot be null, an exception is thrown. Moreover, the resource dictionary contains several entries with null key, so we cannot add a second one.")]
        [SuppressMessage("Microsoft.Performance", "CA1809:AvoidUncalledPrivateCode", Justification = "Multiple calls not seen by the analysis.")]
        protected override string LocalizeValue(string value)
        {
            Type type = this.Type;

            string description = null;

            for (; type != typeof(object); type = type.BaseType)
            {
                description = this.AssemblyResources.Dictionary.GetString(this.Key + "." + type.Name + "." + value);
                if (description != null)
                {
                    return description;
                }
            }

            // Unlike the base class, returns null when no resource is found.
            return description;
        }

        private void SetValueAccordingToLinkedProperty()
        {
            // Nothing is done before value settings are loaded.
            if (this.defaultstringCollectionHastableItem.Count <= 0)
            {
                return;
            }

            string mainValue = string.Empty;

            if (this.LinkedElectricalProperty.GetType() == typeof(StringCollectionElectricalProperty))
            {
                mainValue = ((StringCollectionElectricalProperty)this.LinkedElectricalProperty).Value;
            }

            // First looks up by the linked property's ToString text. If that fails, a
            // StringCollectionElectricalProperty is looked up by its raw Value, otherwise by an
            // empty key.
            if (this.defaultstringCollectionHastableItem[this.LinkedElectricalProperty.ToString()] != null)
            {
                this.Value = this.defaultstringCollectionHastableItem[this.LinkedElectricalProperty.ToString()] as string;
            }
            else
            {
                this.Value = this.defaultstringCollectionHastableItem[mainValue] as string;
            }
        }

        /// <summary>
        /// Get the exception showing the linked property which is incoherent.
        /// </summary>
        /// <param name="hashtable">Contains the possible values.</param>
        /// <param name="electricalProperty">The electrical property, which is incoherent with the hashtable.</param>
        /// <returns>The exception with the message.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1", Justification = "electricalProperty cannot be null at this moment, if it is null, an exception is thrown.")]
        private static NotSupportedException GetIncoherentLinkedPropertyException(Hashtable hashtable, ElectricalProperty electricalProperty)
        {
            StringBuilder errorMessage = new StringBuilder();
            errorMessage.Append("incoherent linked property cannot find [" + electricalProperty.ToString() + "] in values defined for linked property: ");
            foreach (string key in hashtable.Keys)
            {
                errorMessage.Append(key + " - ");
            }

            return new NotSupportedException(errorMessage.ToString());
        }

        /// <summary>
        /// Called when the linked electrical property value changed.
        /// </summary>
        /// <param name="sender">Event sender.</param>
        /// <param name="e">Event arguments.</param>
        private void LinkedElectricalProperty_ValueChanged(object sender, EventArgs e)
        {
            // The list is announced before the value is reset, so bindings see the new choices
            // first.
            this.OnPropertyChanged("AllowedDisplayedValues");
            this.SetValueAccordingToLinkedProperty();
        }
    }
}
