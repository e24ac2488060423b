

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Xml;
    using System.Xml.XPath;
    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

    /// <summary>
    /// Represents a string electrical property.
    /// </summary>
    [Serializable]
    public class StringElectricalProperty : ElectricalPropertyTyped<string>
    {
        /// <summary>
        /// Initializes a new instance of the StringElectricalProperty class.
        /// </summary>
        /// <param name="assemblyResources">The assembly the property belongs to.</param>
        /// <param name="key">The key of the property.</param>
        /// <param name="type">The value type associated with this property.</param>
        /// <param name="ownerObject">The object owning the property.</param>
        /// <param name="ownerObjectPropertyName">The name of the owner object property.</param>
        public StringElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        /// <summary>
        /// Parameterless internal constructor; the base ratio and unit are fixed here.
        /// </summary>
        internal StringElectricalProperty()
            : base(Power10Ratio.OneMillion, MksaUnit.Unitary)
        {
        }

        /// <summary>
        /// Method to return the same value as CurrentValue, but must be use for binding
        /// </summary>
        /// <returns>The property value.</returns>
        public override string DisplayedValue
        {
            get
            {
                return this.LocalizeValue(Value);
            }
            set
            {
                // Only a change of the displayed text reaches the setter. The raw text is stored
                // as the value as-is, without reverse localization.
                if (this.LocalizeValue(Value) != value)
                {
                    this.SetByDelegateValue(value, value);
                }
            }
        }

        #region ElectricalPropertyTyped<string> overloads

        /// <summary>
        /// Test a valueToTest based on the current property mode (correct or not).
        /// </summary>
        /// <param name="valueToTest">Value to test</param>
        protected override void TestValue(string valueToTest)
        {
        }

        /// <summary>
        /// Get the entries of the value mapping to display for the property.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        /// <returns>The value mapping to display.</returns>
        protected override IDictionary GetValueList(IXPathNavigable propertyNode)
        {
            XmlNode range = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
            Dictionary<string, string> enums = new Dictionary<string, string>();

            if (range != null)
            {
                foreach (XmlNode childNode in range.SelectNodes("Value"))
                {
                    string item = childNode.InnerText;
                    // The resource key is Key, then the generic type name, then the item, for
                    // example "K.T.V". A missing entry gives a null display text. A duplicate
                    // Value item throws on Add.
                    string v = AssemblyResources.Dictionary.GetString(Key + "." + PropertyCache.ToGenericTypeString(Type) + "." + item);
                    enums.Add(item, v);
                }
            }

            return enums;
        }

        /// <summary>
        /// Converts the specified string object into a System.String object .

        /// </summary>
        /// <returns>
        /// a System.String object that is equivalent to the value of this instance.

        /// </returns>
        public override string ToString()
        {
            return this.CurrentValue;
        }

        /// <summary>
        /// Loads the value settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            XmlNode value = ((XmlNode)propertyNode).SelectSingleNode("Value");
            if (value != null)
            {
                XmlAttribute valueAttribute = value.Attributes["defaultValue"];

                if (valueAttribute != null)
                {
                    // The default is taken without checking it against any list; TestValue here
                    // accepts anything.
                    this.Value = valueAttribute.Value;
                }
            }

            // The default is recorded even when no Value node exists, so it equals whatever Value
            // was before loading.
            this.DefaultValue = this.Value;
        }

        /// <summary>
        /// Stores the DefaultValue parameter version to the XmlFile
        /// </summary>
        public override void WriteDefaultValue()
        {
            base.WriteDefaultValue();
        }

        #endregion

        /// <summary>
        /// Gets the displayed value of the property from a value.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>The displayed value of the property.</returns>
        public string GetDisplayedValueFromValue(string value)
        {
            return this.LocalizeValue(value);
        }

        /// <summary>
        /// Localize the current value.
        /// </summary>
        /// <param name="value">String to localize.</param>
        /// <returns>Created string. If key is not found, the value itself is returned.</returns>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "value cannot be null, an exception is thrown. Moreover, the resource dictionary contains several entries with null key, so we cannot add a second one.")]
        protected virtual string LocalizeValue(string value)
        {
            Type type = this.Type;

            if (type != null)
            {
                string description = null;

                // Tries the most derived type first, then each base type, up to but not including
                // object.
                for (; type != typeof(object); type = type.BaseType)
                {
                    description = AssemblyResources.Dictionary.GetString(this.Key + "." + type.Name + "." + value);

                    if (description != null)
                    {
                        return description;
                    }
                }
            }

            // Without a localization the raw value is shown, so the display is never null unless
            // the value is null.
            return value;
        }
    }
}
