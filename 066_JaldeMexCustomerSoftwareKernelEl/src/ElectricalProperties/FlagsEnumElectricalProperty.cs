using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// Integer property whose value is a sum of flag codes read from the RangeValues list. Each
    /// listed code is one choice, and a choice counts as set when all of its bits are present in
    /// Value.
    /// </summary>
    [Serializable]
    public class FlagsEnumElectricalProperty : IntegerElectricalProperty, IListElectricalProperty<int>
    {
        #region Fields

        /// <summary>
        /// Maps each flag code to its localized label. Both dictionaries are rebuilt by
        /// LoadRangeValuesSettings and share the same keys.
        /// </summary>
        private Dictionary<int, string> hashtableDisplayedValuesItem;
        /// <summary>
        /// Maps each flag code to the raw text of its XML Value node, which AddValue, RemoveValue
        /// and HasValue match against.
        /// </summary>
        private Dictionary<int, string> hashtableValuesItem;

        #endregion Fields


        #region Constructors - Public

        /// <summary>
        /// Default constructor of Class <code>FlagsEnumElectricalProperty</code> performing a call of base class constructor.
        /// </summary>
        public FlagsEnumElectricalProperty(AbstractAssemblyResources assemblyResources, String key, Type type, IHasElectricalProperty ownerObject, String ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }
        #endregion Constructors - Public

        #region Properties

        /// <summary>
        /// Gets or sets the Hashtable object containing the displayed values of this FlagEnum.
        /// </summary>
        protected Dictionary<int, string> HashtableDisplayedValuesItem
        {
            get
            {
                return this.hashtableDisplayedValuesItem;
            }
            set
            {
                this.hashtableDisplayedValuesItem = value;
            }
        }

        /// <summary>
        /// Gets or sets the Hashtable object containing the values of this FlagEnum.
        /// </summary>
        protected Dictionary<int, string> HashtableValuesItem
        {
            get
            {
                return this.hashtableValuesItem;
            }
            set
            {
                this.hashtableValuesItem = value;
            }
        }

        /// <summary>
        /// The list of displayed values.
        /// </summary>
        public ArrayList DisplayedValueList
        {
            get
            {
                ArrayList displayedValueList = new ArrayList();
                foreach (int key in hashtableDisplayedValuesItem.Keys)
                {
                    displayedValueList.Add(new DictionaryEntry(key, hashtableDisplayedValuesItem[key].ToString()));
                }

                return displayedValueList;
            }
        }

        /// <summary>
        /// Gets or sets the displayed value.
        /// </summary>
        /// <value>The displayed value.</value>
        public override string DisplayedValue
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (DictionaryEntry entry in DisplayedValueList)
                {
                    // Code 0 is skipped because any value contains it, so a zero entry would
                    // otherwise always be listed.
                    if (HasDisplayedValue(entry.Value.ToString()) && ((int)entry.Key) > 0)
                    {
                        sb.Append(entry.Value + "-");
                    }
                }

                //Part for the separator "-"
                string value = sb.ToString();
                // Joining with a trailing "-" and trimming it afterwards turns labels A and B into
                // "A-B". An empty selection gives an empty string.
                if (value.Length > 1)
                {
                    if (value.LastIndexOf("-", StringComparison.CurrentCulture) == (value.Length - 1))
                    {
                        value = value.Substring(0, value.Length - 1);
                    }
                }
                return value;
            }
            set
            {
                // Labels containing "-" cannot round-trip, because the text is split on every
                // dash. A label that is not in the list throws ArgumentOutOfRangeException from
                // AddDisplayedValue. The setter only adds flags and never clears ones that are
                // absent from the text.
                string[] displayedValues = value.Split(new char[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < displayedValues.Length; i++)
                {
                    AddDisplayedValue(displayedValues[i]);
                }
            }
        }

        /// <summary>
        /// The Dictionary of value.
        /// </summary>
        public Dictionary<int, string> ValueList
        {
            get
            {
                Dictionary<int, string> valueList = new Dictionary<int, string>();
                foreach (int key in hashtableValuesItem.Keys)
                {
                    valueList.Add(key, hashtableValuesItem[key]);
                }

                return valueList;
            }
        }
        #endregion Properties


        #region Methods
        /// <summary>
        /// Produces the same text as the DisplayedValue getter and reflects the current Value, not
        /// the value that is about to be set.
        /// </summary>
        private string ConvertValueToDisplayValue()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DictionaryEntry entry in DisplayedValueList)
            {
                if (HasDisplayedValue(entry.Value.ToString()) && ((int)entry.Key) > 0)
                {
                    sb.Append(entry.Value + "-");
                }
            }

            //Part for the separator "-"
            string value = sb.ToString();
            if (value.Length > 1)
            {
                if (value.LastIndexOf("-", StringComparison.CurrentCulture) == (value.Length - 1))
                {
                    value = value.Substring(0, value.Length - 1);
                }
            }
            return value;
        }


        /// See <see cref="ElectricalPropertyTyped.LoadMinimumValueSettings"/>
        protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
        {
            //Values are limited to the value list.
        }

        /// See <see cref="ElectricalPropertyTyped.LoadMaximumValueSettings"/>
        protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
        {
            //Values are limited to the value list.
        }

        /// See <see cref="IntegerElectricalProperty.LoadValueSettings"/>
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            XmlNode valueNode = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
            if (valueNode != null)
            {
                XmlAttribute valueAttribute = valueNode.Attributes["defaultValue"];
                string strValue = null;
                if (valueAttribute != null)
                {
                    strValue = valueAttribute.Value;
                }
                else
                {
                    // With no defaultValue attribute, the default is code 0, meaning no flag is
                    // set.
                    strValue = "0";
                }
                this.Value = int.Parse(strValue, CultureInfo.InvariantCulture);

            }
            // Runs even without a RangeValues node, so the default becomes whatever Value
            // currently holds.
            this.DefaultValue = this.Value;
        }

        /// See <see cref="ElectricalPropertyTyped.WriteDefaultValue"/>
        public override void WriteDefaultValue()
        {
            base.WriteDefaultValue();
        }

        /// See <see cref="ElectricalPropertyTyped.LoadRangeValuesSettings"/>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        {
            // Both maps are recreated here, so this must run before LoadValueSettings, which reads
            // code 0.
            hashtableDisplayedValuesItem = new Dictionary<int, string>();
            hashtableValuesItem = new Dictionary<int, string>();
            XmlNode valueListNode = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
            if (valueListNode != null)
            {
                XmlNodeList valuesNodeList = valueListNode.SelectNodes("Value");
                foreach (XmlNode valueNode in valuesNodeList)
                {
                    // Read a value node and initialize a hashtable, 
                    // if no value is specified into RangEnum type node
                    // Value with value-attribut
                    XmlAttribute valueAttribute = valueNode.Attributes["value"];
                    int val;
                    if (valueAttribute != null)
                    {
                        val = int.Parse(valueAttribute.Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Each Value node must carry a numeric value attribute, because flags are
                        // addressed by code.
                        throw new XmlException(ElectricalEquipmentExceptionResources.GetString("Properties.FlagEnum.Value.Error.MissingXmlValueAttribute", Key));
                    }

                    string reaValue = null;
                    if(AssemblyResources != null)
                    {
                        // The resource key is Key + "." + generic type name + "." + the node text.
                        // A missing entry falls back to the raw text.
                        reaValue = AssemblyResources.Dictionary.GetString(Key + "." + PropertyCache.ToGenericTypeString(Type) + "." + valueNode.InnerText);
                    }

                    if (reaValue == null)// not present in the resources
                    {
                        reaValue = valueNode.InnerText;// get the node value
                    }
                    // Indexer assignment means a repeated code keeps the last node read instead of
                    // throwing.
                    hashtableDisplayedValuesItem[val] = reaValue;
                    hashtableValuesItem[val] = valueNode.InnerText;       
                }
            }
        }
              
        /// <summary>
        /// Linear lookup from label to code. The first match wins when two codes share a label. An
        /// unknown label throws ArgumentOutOfRangeException, which HasDisplayedValue catches as
        /// false.
        /// </summary>
        private int GetDisplayedValueInt(string displayedValueToGet)
        {
            //Get value with the displayed value
            foreach (int valeurCodee in hashtableDisplayedValuesItem.Keys)
            {
                if (hashtableDisplayedValuesItem[valeurCodee].ToString() == displayedValueToGet)
                {
                    return valeurCodee;
                }
            }
            //si on dépasse l'intervalle       
            List<string> valueList = new List<string>();
            foreach (string valueToAdd in hashtableDisplayedValuesItem.Values)
            {
                valueList.Add(valueToAdd);
            }
            string message = this.GetMessageForPropertyValueOutOfRangeException(displayedValueToGet, valueList);
            throw new ArgumentOutOfRangeException("displayedValueToGet", message);
        }

        private int GetValueInt(string valueToGet)
        {
            //Get  value int with the value 
            foreach (int valeurCodee in hashtableValuesItem.Keys)
            {
                if (hashtableValuesItem[valeurCodee].ToString() == valueToGet)
                {
                    return valeurCodee;
                }
            }
            //si on dépasse l'intervalle       
            List<string> valueList = new List<string>();
            // The error message lists the displayed labels, even though the lookup compared raw
            // values.
            foreach (string valueToAdd in hashtableDisplayedValuesItem.Values)
            {
                valueList.Add(valueToAdd);
            }
            string message = this.GetMessageForPropertyValueOutOfRangeException(valueToGet, valueList);
            throw new ArgumentOutOfRangeException("valueToGet", message);
        }

        /// <summary>
        /// Test existing and get not existing displayed value existing int
        /// </summary>
        /// <param name="displayedValuesToAdd">The displayed values to add.</param>
        public void AddDisplayedValues(params string[] displayedValuesToAdd)
        {
            for (int i = 0; i < displayedValuesToAdd.Length; i++)
            {
                AddDisplayedValue(displayedValuesToAdd[i]);
            }
        }

        private void AddDisplayedValue(string displayedValueToAdd)
        {
            if (!HasDisplayedValue(displayedValueToAdd))
            {
                // Adds the code arithmetically. This equals OR only because the guard ensures the
                // bits are not already set; overlapping multi-bit codes can still produce carries.
                // The display text passed along is computed before the change.
                int i = Value + this.GetDisplayedValueInt(displayedValueToAdd);
                SetByDelegateValue(i, ConvertValueToDisplayValue());
            }
        }

        /// <summary>
        /// Test existing and get not existing  value int
        /// </summary>
        /// <param name="valuesToAdd">The values to add.</param>
        public void AddValues(params string[] valuesToAdd)
        {
            for (int i = 0; i < valuesToAdd.Length; i++)
            {
                AddValue(valuesToAdd[i]);
            }
        }

        private void AddValue(string valueToAdd)
        {
            if (!HasValue(valueToAdd))
            {
                // Goes through the Value setter directly, unlike the display-based add and remove,
                // which use SetByDelegateValue.
                Value += this.GetValueInt(valueToAdd);
            }
        }

        /// <summary>
        /// Removes the displayed values.
        /// </summary>
        /// <param name="displayedValuesToRemove">The displayed values to remove.</param>
        public void RemoveDisplayedValues(params string[] displayedValuesToRemove)
        {
            for (int i = 0; i < displayedValuesToRemove.Length; i++)
            {
                RemoveDisplayedValue(displayedValuesToRemove[i]);
            }
        }

        private void RemoveDisplayedValue(string displayedValueToRemove)
        {
            if (HasDisplayedValue(displayedValueToRemove))
            {
                // Subtraction clears the flag only because HasDisplayedValue confirmed that every
                // bit of the code is set.
                int i = Value - this.GetDisplayedValueInt(displayedValueToRemove);
                SetByDelegateValue(i, ConvertValueToDisplayValue());
            }
        }

        public void RemoveValues(params string[] valuesToRemove)
        {
            for (int i = 0; i < valuesToRemove.Length; i++)
            {
                RemoveValue(valuesToRemove[i]);
            }
        }

        private void RemoveValue(string valueToRemove)
        {
            if (HasValue(valueToRemove))
            {
                int i = Value - this.GetValueInt(valueToRemove);
                SetByDelegateValue(i, ConvertValueToDisplayValue());
            }
        }

        /// <summary>
        /// Determines whether the flag contains the specified displayed value.
        /// </summary>
        /// <param name="displayedValueToCheck">The displayed value to check.</param>
        /// <returns>
        /// 	<c>true</c> if the specified displayed value has displayed value; otherwise, <c>false</c>.
        /// </returns>
        public bool HasDisplayedValue(string displayedValueToCheck)
        {
            try
            {
                // A subset test. For Value 5 and code 4, 5 & 4 == 4 gives true. Code 0 is always
                // true when listed.
                return (this.Value & GetDisplayedValueInt(displayedValueToCheck)) == GetDisplayedValueInt(displayedValueToCheck);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        /// <summary>
        /// Check if the value  is contain in Flag
        /// </summary>
        /// <param name="valueToCheck">The value to check.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value has value; otherwise, <c>false</c>.
        /// </returns>
        public bool HasValue(object valueToCheck)
        {
            return HasValue(valueToCheck.ToString());
        }

        public bool HasValue(string valueToCheck)
        {
            try
            {
                return (this.Value & GetValueInt(valueToCheck)) == GetValueInt(valueToCheck);
            }
            catch (ArgumentOutOfRangeException)
            {
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Reload restores settings from XML and overwrites Value with its default, so the
        /// deserialized value is saved first and restored afterwards.
        /// </summary>
        public override void OnDeserialization(object sender)
        {
            int oldValue = this.Value;
            this.Reload();
            this.Value = oldValue;
        }
    }
}
