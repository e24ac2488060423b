using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using System.Xml.XPath;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// Class for electrical numerical whole number properties.
    /// Through the properties of the characterization XML file, values are framed by
    /// lower and upper limits.
    /// </summary>
    [Serializable]
    public class IntegerElectricalProperty : ElectricalPropertyTyped<int>
    {
        #region Fields

        /// <summary>
        /// The limits are not serialized. After deserialization they come back from _valueRange or
        /// the XML, in LoadAfterDeserialization.
        /// </summary>
        [NonSerialized]
        private bool hasAMaximumValue = false;
        [NonSerialized]
        private bool hasAMinimumValue = false;

        /// <summary>
        /// Indicates whether the maximum value itself is authorized during tests.
        /// </summary>
        [NonSerialized]
        private bool isMaximumAuthorizedValue = false;
        [NonSerialized]
        private bool isMinimumAuthorizedValue = false;

        [NonSerialized]
        private int maximumValue;
        [NonSerialized]
        private int minimumValue;

        /// <summary>
        /// Serialized copy of the limits, created by UpdateValueRange once the property is
        /// initialized.
        /// </summary>
        private ValueRange _valueRange;
        #endregion Fields

        #region Constructors - Public

        /// <summary>
        /// Default constructor of Class <code>IntegerElectricalProperty</code>
        /// performing a call of base class constructor.
        /// </summary>
        public IntegerElectricalProperty(AbstractAssemblyResources assemblyResources, String key, Type type, IHasElectricalProperty ownerObject, String ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
        }

        #endregion Constructors - Public

        #region Constructors - Internal

        /// <summary>
        /// Constructor with a power of ten ratio and a MKSA unit.
        /// </summary>
        internal IntegerElectricalProperty(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Power10Ratio power10Ratio, JaldeMex.CustomerSoftware.Kernel.ElectricalResources.MksaUnit mksaUnit)
            : base(power10Ratio, mksaUnit)
        {
        }

        #endregion Constructors - Internal

        #region Properties

        /// <summary>
        /// Gets or sets the displayed value.
        /// <br>The Power10Ratio and the DisplayRatio are used to know which transformation is applied
        /// between the displayed value and the internal one.
        /// </summary>
        /// <value>The displayed value.</value>
        public override string DisplayedValue
        {
            get
            {
                return ConvertToDisplayedValue(Value);
            }
            set
            {
                //The exception is treated now (international format).
                int valueToTestInt;
                try
                {
                    // Tries the current culture first and then the invariant culture. Parse errors
                    // are reported through SendWrongInputMessage instead of being thrown.
                    valueToTestInt = Convert.ToInt32(value, CultureInfo.CurrentCulture);
                }
                catch (FormatException)
                {
                    try
                    {
                        valueToTestInt = Convert.ToInt32(value, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException ex)
                    {
                        SendWrongInputMessage(ex);
                        return;
                    }
                    catch (OverflowException ex)
                    {
                        SendWrongInputMessage(ex);
                        return;
                    }
                }
                catch (InvalidCastException ex)
                {
                    SendWrongInputMessage(ex);
                    return;
                }
                catch (OverflowException ex)
                {
                    SendWrongInputMessage(ex);
                    return;
                }
                int valueInt = ConvertDisplayableValueToValue(valueToTestInt);

                // Modify the value part
                if (ConvertToDisplayedValue(Value) != value)
                {
                    SetByDelegateValue(valueInt, value);
                }
            }
        }
        /// <summary>
        /// Gets a value indicating whether this instance has a maximum value.
        /// </summary>
        /// <c>true</c> if this instance has a maximum value; otherwise, <c>false</c>.
        public bool HasAMaximumValue
        {
            get
            {
                return hasAMaximumValue;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has a minimum value.
        /// </summary>
        /// <c>true</c> if this instance has a minimum value; otherwise, <c>false</c>.
        public bool HasAMinimumValue
        {
            get
            {
                return hasAMinimumValue;
            }
        }

        /// <summary>
        /// Gets or sets the minimum value.
        /// </summary>
        /// <value>The minimum value.</value>
        public int Minimum
        {
            get { return minimumValue; }
            set
            {
                minimumValue = value;
                hasAMinimumValue = true;
                //Test the value and its display
                TestMinimumValue(Value);
                OnPropertyChanged("Minimum");

                // _valueRange is only kept current after initialization. Limits read during
                // loading are copied from the XML instead.
                if (IsInitialized)
                {
                    UpdateValueRange();
                }
            }
        }

        /// <summary>
        /// Gets or sets the maximum value.
        /// </summary>
        /// <value>The maximum value.</value>
        public int Maximum
        {
            get { return maximumValue; }
            set
            {
                maximumValue = value;
                hasAMaximumValue = true;
                //Test the value and its display
                TestMaximumValue(Value);
                OnPropertyChanged("Maximum");

                if (IsInitialized)
                {
                    UpdateValueRange();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the minimum value itself is authorized.
        /// </summary> 
        public bool IsMinimumAuthorized
        {
            get { return this.isMinimumAuthorizedValue; }
            set
            {
                this.isMinimumAuthorizedValue = value;
                TestMinimumValue(Value);
                if (IsInitialized)
                {
                    UpdateValueRange();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the maximum value itself is authorized.
        /// </summary> 
        public bool IsMaximumAuthorized
        {
            get { return this.isMaximumAuthorizedValue; }
            set
            {
                this.isMaximumAuthorizedValue = value;
                TestMaximumValue(Value);
                if (IsInitialized)
                {
                    UpdateValueRange();
                }
            }
        }
        #endregion Properties

        #region Methods - Protected - Equipment

        /// <summary>
        /// Node loading on minimum values.
        /// </summary>
        /// <param name="propertyNode">XmlNode of the property.</param>
        protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
        {
            XmlNode minimumNode = ((XmlNode)propertyNode).SelectSingleNode("Min");
            // An assignment inside the condition records whether a Min node exists. A strict
            // attribute of "true" excludes the bound, and when the attribute is absent the earlier
            // setting is kept.
            if (hasAMinimumValue = (minimumNode != null))
            {
                minimumValue = int.Parse(minimumNode.InnerText, CultureInfo.InvariantCulture);
                XmlAttribute strictAttribut = minimumNode.Attributes["strict"];
                if (strictAttribut != null)
                {
                    isMinimumAuthorizedValue = !bool.Parse(strictAttribut.Value);
                }
            }
        }

        protected override void LoadAfterDeserialization(Type type)
        {
            XmlNode propertyNode = null;
            try
            {
                propertyNode = (XmlNode)(PropertyCache.GetPropertyNode(type, this.Key));
                if (propertyNode != null)
                {
                    #region Cache analysis
                    // With no saved range, the limits are read again from the XML. Otherwise the
                    // serialized range takes precedence over the file.
                    if (this._valueRange == null)
                    {
                        this.LoadMinimumValueSettings(propertyNode);
                        this.LoadMaximumValueSettings(propertyNode);
                    }
                    else
                    {
                        hasAMaximumValue = this._valueRange.HasAMaximumValue;
                        hasAMinimumValue = this._valueRange.HasAMinimumValue;
                        isMaximumAuthorizedValue = this._valueRange.IsMaximumAuthorizedValue;
                        isMinimumAuthorizedValue = this._valueRange.IsMinimumAuthorizedValue;
                        maximumValue = (Int32)this._valueRange.MaximumValue;
                        minimumValue = (Int32)this._valueRange.MinimumValue;
                    }
                    #endregion
                    this.LoadMksaUnitSettings(propertyNode);
                    this.LoadDisplayRatioSettings(propertyNode);
                    this.LoadPower10RatioSettings(propertyNode);
                    this.LoadIsAutomaticallyLockedBySetDisplayValue(propertyNode);
                }
                else if (type.GetInterface(typeof(IHasElectricalProperty).FullName) == null)
                {
                    // the file must be there for not datastructure class
                    throw new FileNotFoundException(ElectricalEquipmentExceptionResources.GetString("Properties.All.ParamFile.Error.Missing"));
                }
                else
                {
                    // Climbs the type chain until the type name changes, which skips generic or
                    // same-named levels, then loads the settings of that base type.
                    Type baseType = type;
                    string name = baseType.Name;
                    while (name == baseType.Name)
                    {
                        baseType = baseType.BaseType;
                    }
                    this.Load(baseType);
                }
            }
            catch (FileNotFoundException)
            {
                // A missing parameter file is tolerated, and the limits stay as they were.
                propertyNode = null;
            }

        }

        /// <summary>
        /// Node loading on maximum values.
        /// </summary>
        /// <param name="propertyNode">XmlNode of the property.</param>
        protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
        {
            XmlNode maximumNode = ((XmlNode)propertyNode).SelectSingleNode("Max");
            if (hasAMaximumValue = (maximumNode != null))
            {
                maximumValue = int.Parse(maximumNode.InnerText, CultureInfo.InvariantCulture);
                XmlAttribute strictAttribut = maximumNode.Attributes["strict"];
                if (strictAttribut != null)
                {
                    isMaximumAuthorizedValue = !bool.Parse(strictAttribut.Value);
                }
            }
        }

        /// <summary>
        /// Node loading on values.
        /// </summary>
        /// <param name="propertyNode">XmlNode of the property.</param>
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            //Part value node.
            XmlNode valueNode = ((XmlNode)propertyNode).SelectSingleNode("Value");
            if (valueNode != null)
            {
                XmlAttribute attribut = valueNode.Attributes["defaultValue"];
                if (attribut != null)
                {
                    // Goes through the DisplayedValue setter, so the XML default is treated as a
                    // display value and scaled back by the power-of-ten ratio.
                    DisplayedValue = Convert.ToInt32(attribut.Value, CultureInfo.InvariantCulture).ToString(CultureInfo.CurrentCulture);
                }
            }
            DefaultValue = Value;
        }

        /// See <see cref="ElectricalPropertyTyped.WriteDefaultValue"/>
        public override void WriteDefaultValue()
        {
            base.WriteDefaultValue();
        }

        /// <summary>
        /// Node loading on range of values.
        /// <br>The integer type has no value list notion.
        /// </summary>
        /// <param name="propertyNode">XmlNode of the property.</param>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        {
            // XmlNode RangeValues not reserved
        }

        #endregion Methods - Public

        #region Methods - Protected

        /// <summary>
        /// If the value is higher than the maximum value, <code>ValueOutOfDomainException</code> exception is raised.
        /// If the value is lower than the minimum value, <code>ValueOutOfDomainException</code> exception is raised.
        /// </summary>
        /// <param name="valueToTest">The value to test.</param>
        protected override void TestValue(int valueToTest)
        {
            TestMinimumValue(valueToTest);
            TestMaximumValue(valueToTest);
        }

        private void TestMinimumValue(int valueToTest)
        {
            if (hasAMinimumValue)
            {
                bool isOut = false;
                //Initialization with value to test.
                int valueToTestInt = valueToTest;

                int minimumValueInt = minimumValue;
                // An authorized minimum accepts the value when value is at least minimum. A strict
                // minimum requires value to be greater than minimum, so with a minimum of 10, the
                // value 10 is rejected.
                if (isMinimumAuthorizedValue)
                {
                    if (valueToTestInt < minimumValueInt)
                    {
                        isOut = true;
                    }
                }
                else
                {
                    if (valueToTestInt <= minimumValueInt)
                    {
                        isOut = true;
                    }
                }
                if (isOut)
                {
                    throw GetUnderMinimumException(valueToTest, Minimum, ShortLabel);
                }
            }
        }

        private void TestMaximumValue(int valueToTest)
        {
            if (hasAMaximumValue)
            {
                bool isOut = false;
                //Initialization with value to test.
                int valueToTestInt = valueToTest;

                int maximumValueInt = maximumValue;
                if (isMaximumAuthorizedValue)
                {
                    if (valueToTestInt > maximumValueInt)
                    {
                        isOut = true;
                    }
                }
                else
                {
                    if (valueToTestInt >= maximumValueInt)
                    {
                        isOut = true;
                    }
                }
                if (isOut)
                {
                    // Separate exceptions distinguish an inclusive bound from a strict one.
                    if (isMaximumAuthorizedValue)
                    {
                        throw GetOverMaximumException(valueToTest, Maximum, ShortLabel);
                    }
                    throw GetOverMaximumStrictlyException(valueToTest, Maximum, ShortLabel);
                }
            }
        }

        protected override int ApplyPower10RatioAndRouding(int valueToConvert)
        {
            // The exponent is Power10Ratio × DisplayRatio, and the cast to int truncates toward
            // zero. With an exponent of 3, the value 2500 becomes 2.
            return (int)(valueToConvert / (Math.Pow(10, Convert.ToDouble(Power10Ratio, CultureInfo.InvariantCulture) * Convert.ToDouble(DisplayRatio, CultureInfo.InvariantCulture))));
        }
        

        protected double ApplyPower10RatioWithoutRouding(int valueToConvert)
        {
            return valueToConvert / (Math.Pow(10, Convert.ToDouble(Power10Ratio, CultureInfo.InvariantCulture) * Convert.ToDouble(DisplayRatio, CultureInfo.InvariantCulture)));
        }

        protected override string ConvertToDisplayedValue(int valueToConvert)
        {
            // Positive ratios keep the fraction, so 2500 displays as 2.5. Zero or negative ratios
            // use the truncating integer path.
            if (Power10Ratio > 0)
            {
                return ApplyPower10RatioWithoutRouding(valueToConvert).ToString(CultureInfo.CurrentCulture);
            }
            return ApplyPower10RatioAndRouding(valueToConvert).ToString(CultureInfo.CurrentCulture);
        }

        protected override IDictionary GetValueList(IXPathNavigable propertyNode)
        {
            XmlNode rangeValuesNode = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
            Dictionary<int, string> valueList = new Dictionary<int, string>();
            if (rangeValuesNode != null)
            {
                foreach (XmlNode valueNode in rangeValuesNode.SelectNodes("Value"))
                {
                    double value = Double.Parse(valueNode.InnerText, CultureInfo.InvariantCulture);
                    string value_ = ConvertDisplayableValueToValue(value).ToString(CultureInfo.CurrentCulture);
                    // Convert.ToInt32 rounds half to even, so the key 2.5 becomes 2. Duplicate
                    // keys throw ArgumentException.
                    valueList.Add(Convert.ToInt32(value), value_);
                }
            }
            return valueList;
        }

        private void UpdateValueRange()
        {
            if(this._valueRange == null)
            {
                this._valueRange = new ValueRange();
            }
            this._valueRange.HasAMaximumValue = this.hasAMaximumValue;
            this._valueRange.HasAMinimumValue = this.hasAMinimumValue;
            this._valueRange.IsMaximumAuthorizedValue = this.isMaximumAuthorizedValue;
            this._valueRange.IsMinimumAuthorizedValue = this.isMinimumAuthorizedValue;
            this._valueRange.MaximumValue = this.maximumValue;
            this._valueRange.MinimumValue = this.minimumValue;
        }

        public override string ToString()
        {
            return this.CurrentValue.ToString(CultureInfo.CurrentCulture);
        }

        public override void WriteValue(Object theValue)
        {
            // Parses with the current culture before passing the value to the base implementation.
            object intValue = Convert.ToInt32(theValue, CultureInfo.CurrentCulture);
            base.WriteValue(intValue);
        }

        #endregion Methods - Protected
    }
}
