namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Xml;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using System.Xml.XPath;

    /// <summary>
    /// Represents a voltage electrical property.
    /// </summary>
    [Serializable]
    public class VoltageElectricalProperty : DoubleCollectionElectricalProperty
    {
        /// <summary>
        /// Constant defining the voltage value for an undefined voltage.
        /// </summary>
        public const double UndefinedVoltageValue = 0.0;

        /// <summary>
        /// Initializes a new instance of the VoltageElectricalProperty class.
        /// </summary>
        /// <param name="assemblyResources">The resources of the assembly which contains the property.</param>
        /// <param name="key">The key of the property.</param>
        /// <param name="type">The type of the value associated with the property.</param>
        /// <param name="ownerObject">The object which ownes the property.</param>
        /// <param name="ownerObjectPropertyName">The name of the owner object property.</param>
        public VoltageElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
            // Voltages are not restricted to the listed values.
            this.CheckAuthorizedValue = false;
        }

        #region DisplayedValue

        /// <summary>
        /// Gets or sets the property value as string.
        /// </summary>
        public override string DisplayedValue
        {
            get
            {
                return this.ConvertToDisplayedValue(this.Value);
            }

            set
            {
                // Parsing runs before the equality check, so text that cannot be parsed throws
                // even when unchanged.
                double convertedValue = this.ConvertDisplayableValueToValue(value);

                if (this.DisplayedValue != value)
                {
                    this.SetByDelegateValue(convertedValue, value);
                }
            }
        }
        #endregion

        #region DoubleElectricalProperty and DoubleCollectionElectricalProperty overloads

        /// <summary>
        /// Loads the value settings from an XmlNode contained by the electrical property attributes file.
        /// </summary>
        /// <param name="propertyNode">The Xml node to parse for this electrical property.</param>
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            var value = ((XmlNode)propertyNode).SelectSingleNode("Value");
            if (value != null)
            {
                var defaultValueAttribute = value.Attributes["defaultValue"];

                if (defaultValueAttribute != null)
                {
                    // XML defaults always use the invariant culture, for example "400.5".
                    double val = Convert.ToDouble(defaultValueAttribute.Value, CultureInfo.InvariantCulture);
                    this.Value = val;
                }
            }
            else
            {
                // The RangeValues default is read only when there is no Value node.
                value = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
                if (value != null)
                {
                    var defaultValueAttribute = value.Attributes["defaultValue"];

                    if (defaultValueAttribute != null)
                    {
                        this.Value = Convert.ToDouble(defaultValueAttribute.Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Without a default the first listed voltage is used; an empty list throws
                        // here.
                        this.Value = this.AvailableValues[0];
                    }
                }
            }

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

        #region Formatting / Unformatting methods

        /// <summary>
        /// Converts the Value to the DisplayedValue format.
        /// </summary>
        /// <param name="valueToConvert">Contains the value to convert.</param>
        /// <returns>The converted displayed value.</returns>
        protected override string ConvertToDisplayedValue(double valueToConvert)
        {
            if (double.IsInfinity(valueToConvert) || double.IsNaN(valueToConvert))
            {
                // Infinity and NaN skip the 3-decimal rounding and use the current culture's text.
                return this.ApplyPower10RatioAndRouding(valueToConvert).ToString();
            }

            double convertedValue = valueToConvert;
            convertedValue = this.ApplyPower10RatioAndRouding(convertedValue);

            int roundingDecimalNumber = 3;

            // For example, 230.12345 is shown as 230.123 after the power-of-ten ratio is applied.
            convertedValue = Math.Round(convertedValue, roundingDecimalNumber);

            return convertedValue.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Converts the DisplayedValue to the Value format.
        /// </summary>
        /// <param name="valueToConvert">Contains the value to convert.</param>
        /// <returns>The corresponding value.</returns>
        protected double ConvertDisplayableValueToValue(string valueToConvert)
        {
            double convertedValue;
            try
            {
                // Tries the user's culture first and falls back to the invariant one, so "0.4"
                // still parses under a comma-decimal culture. Text valid in neither culture throws
                // FormatException.
                convertedValue = double.Parse(valueToConvert, NumberStyles.Float, CultureInfo.CurrentCulture);
            }
            catch (FormatException)
            {
                convertedValue = Convert.ToDouble(valueToConvert, CultureInfo.InvariantCulture);
            }

            return this.ConvertDisplayableValueToValue(convertedValue);
        }
        #endregion
    }
}
