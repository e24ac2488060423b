namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Xml;
    using System.Xml.XPath;

    /// <summary>
    /// A double electrical property which can only have the authorized values in AvailableValues.
    /// </summary>
    [Serializable]
    public class DoubleCollectionElectricalProperty : DoubleElectricalProperty, IListElectricalProperty<double>
    {
        #region Fields

        /// <summary>
        /// Cached localized text; filled on the first GetIrFactor call with a non-empty key and
        /// reused for any later key.
        /// </summary>
        private string _irFactor = string.Empty;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the DoubleCollectionElectricalProperty class.
        /// </summary>
        /// <param name="assemblyResources">Resources of the current assembly.</param>
        /// <param name="key">Key for resource retrieval.</param>
        /// <param name="type">Type of the class calling the constructor.</param>
        /// <param name="ownerObject">The parent entity.</param>
        /// <param name="ownerObjectPropertyName">Name of the property in the parent entity for property change notification.</param>
        public DoubleCollectionElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Gets a list of couple of value/displayed value.
        /// </summary>
        public Dictionary<double, string> ValueList
        {
            get
            {
                // Rebuilt from AvailableValues on every read, so callers should keep one copy per
                // operation rather than reading it repeatedly.
                return GetValueList() as Dictionary<double, string>;
            }
        }

        /// <inheritdoc />
        public override string DisplayedValue
        {
            get
            {
                return base.DisplayedValue;
            }

            set
            {
                // Read once so the lookup and the loop below work on the same snapshot.
                Dictionary<double, string> localValueList = this.ValueList;

                // If value is not found in list, use default behavior where unitary values (binary list) are handled
                if (localValueList.ContainsValue(value) == false)
                {
                    // Text not matching any listed label is parsed as a number by the base setter,
                    // which also reports parse errors.
                    base.DisplayedValue = value;
                    return;
                }

                // we loop into the table to get the value corresponding to the displayedValue
                foreach (KeyValuePair<double, string> valuePair in localValueList)
                {
                    if (valuePair.Value == value)
                    {
                        // Skips the set when the label is already shown, so picking the current
                        // entry raises no change.
                        if (DisplayedValue != value)
                        {
                            // Stores the raw key, not the label, so the stored unit is kept; the
                            // label is passed along as the text the user entered.
                            this.SetByDelegateValue(valuePair.Key, value);
                        }

                        // Labels can repeat after rounding; only the first matching key is used.
                        break;
                    }
                }
            }
        }

        #endregion Properties

        #region Internal methods

        internal string GetIrFactor(string irFactor)
        {
            // An empty key always gives an empty result and leaves the cache untouched.
            if (string.IsNullOrEmpty(irFactor))
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(this._irFactor))
            {
                // Only the first non-empty key is looked up; later calls return this cached text
                // whatever key they pass.
                this._irFactor = this.AssemblyResources.GetLocalizedValue(this.Type, this.Key, irFactor);
            }

            return this._irFactor;
        }

        #endregion Internal methods

        #region Protected methods

        /// <inheritdoc />
        protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
        {
            // value option not used
        }

        /// <inheritdoc />
        protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
        {
            // value option not used
        }

        /// <inheritdoc />
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            // Default comes from RangeValues here, not from the Value node the base class reads.
            XmlNode node = (propertyNode as XmlNode).SelectSingleNode("RangeValues");
            if (node != null)
            {
                XmlAttribute att = node.Attributes["defaultValue"];
                if (att != default(XmlAttribute))
                {
                    double defaultValue = Convert.ToDouble(att.Value, CultureInfo.InvariantCulture);
                    this.Value = defaultValue;
                }
                else
                {
                    // With no defaultValue attribute the first listed value is used; this needs
                    // LoadRangeValuesSettings to have run and at least one Value entry, else
                    // indexing throws.
                    this.Value = this.AvailableValues[0];
                }
            }

            // Keeps DefaultValue equal to the current value even when RangeValues is absent.
            this.DefaultValue = this.Value;
        }

        /// <inheritdoc />
        public override void WriteDefaultValue()
        {
            base.WriteDefaultValue();
        }

        /// <inheritdoc />
        protected override void TestValue(double valueToTest)
        {
            // Replaces the base min/max test: only list membership counts, and only while
            // CheckAuthorizedValue is true.
            if (this.CheckAuthorizedValue && this.AvailableValues.Contains(valueToTest) == false)
            {
                // The rejected value is shown in display units, matching the labels listed in the
                // message.
                string strValue = ApplyPower10RatioAndRouding(valueToTest).ToString(CultureInfo.CurrentCulture);
                ICollection<string> availableStringValues = this.ValueList.Values;
                string errorMessage = this.GetMessageForPropertyValueOutOfRangeException(strValue, availableStringValues);
                throw new ArgumentOutOfRangeException("valueToTest", errorMessage);
            }
        }

        /// <inheritdoc />
        public virtual void UpdateAuthorizedValues(List<double> authorizedValues, double newDefaultValue)
        {
            this.UpdateAuthorizedValues(authorizedValues, newDefaultValue, false);
        }

        /// <summary>
        /// Update and reset values according to the new ranges
        /// </summary>
        /// <param name="authorizedValues">new authorized values for this property</param>
        /// <param name="newDefaultValue">new default value if the one set is not in the new authorized range</param>
        /// <param name="changeInputMode">Flag to change inputMode to PickList or Text</param>
        public virtual void UpdateAuthorizedValues(List<double> authorizedValues, double newDefaultValue, bool changeInputMode)
        {
            //// update the authorized values items
            this.AvailableValues.Clear();
            // The list is filled in place, so holders of the AvailableValues reference see the new
            // items.
            this.AvailableValues.AddRange(authorizedValues);
            // Raised before Value is assigned, so the pick list already holds the new entries when
            // the value changes.
            this.OnPropertyChanged("AllowedDisplayedValues");

            // assign the new default value
            this.Value = newDefaultValue;

            if (changeInputMode)
            {
                // A single allowed value is shown as text since there is nothing to pick;
                // otherwise a pick list is used.
                this.InputMode = authorizedValues.Count == 1 ? InputMode.Text : InputMode.PickList;
            }
        }

        #endregion Protected methods
    }
}
