namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Text;
	using System.Threading;
	using System.Xml;
	using System.Xml.XPath;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.ElectricalProperties;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

	/// <summary>
	/// Create a double property.
	/// </summary>
	[Serializable]
	public class DoubleElectricalProperty : ElectricalPropertyTyped<double>
	{
		#region Field
		/// <summary>
		/// Constant to get the attribute to know if CheckAuthorizedValue
		/// </summary>
		[NonSerialized]
		private const string CHECK_AUTHORIZED_VALUE_STR = "checkAuthorizedValue";

		/// <summary>
		/// Available values.
		/// </summary>
		private List<double> availableValuesItem;


		/// <summary>
		/// Tell if the property has been given a maximum value.
		/// </summary>
		[NonSerialized]
		private bool hasAMaximumValue;

		/// <summary>
		/// Tell if the property has been given a minimum value.
		/// </summary>
		[NonSerialized]
		private bool hasAMinimumValue;

		/// <summary>
		/// Tell if the value contained in maximumValue is an authorized value.
		/// </summary>
		[NonSerialized]
		private bool isMaximumAuthorizedValue;

		/// <summary>
		/// Tell if the value contained in minimumValue is an authorized value.
		/// </summary>
		[NonSerialized]
		private bool isMinimumAuthorizedValue;

		/// <summary>
		/// The maximum value.
		/// </summary>
		[NonSerialized]
		private double maximumValue;

		/// <summary>
		/// The minimum value.
		/// </summary>
		[NonSerialized]
		private double minimumValue;

		/// <summary>
		/// Serialized copy of the limits, whose own fields are NonSerialized; it lets
		/// deserialization restore limits changed at run time.
		/// </summary>
		private ValueRange _valueRange;

		#endregion Field
		
		#region Constructors
		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleElectricalProperty"/> class.
		/// </summary>
		/// <param name="assemblyResources">Resources of the current assembly</param>
		/// <param name="key">Key for resource retrieval</param>
		/// <param name="type">Type of the entity having the property. Can't be generic enough to keep the capability to display it's type name</param>
		/// <param name="ownerObject">Owner object. Represents the object having the current property. Can't be generic enough to keep the capability to get the value from it</param>
		/// <param name="ownerObjectPropertyName">Name of the property in the parent entity for property change notification.</param>
		public DoubleElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
			: base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
		{
			// List checking is on by default; a checkAuthorizedValue attribute in RangeValues can
			// turn it off.
			this.CheckAuthorizedValue = true;
		}

		internal DoubleElectricalProperty(Power10Ratio power10Ratio, MksaUnit mksaUnit)
			: base(power10Ratio, mksaUnit)
		{
		}
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Control if the availableValuesItems should be tested
		/// </summary>
		public bool CheckAuthorizedValue { get; protected set; }

		/// <inheritdoc />
		public string SizedDisplayedValue
		{
			get
			{
				// Test if value is set to 'infinity' or 'undetermined'
				if (double.IsInfinity(this.SizedValue) || double.IsNaN(this.SizedValue))
				{
					return ApplyPower10RatioAndRouding(this.SizedValue).ToString();
				}
				else
				{
					double roundedDisplayedValueToSize = ApplyPower10RatioAndRouding(this.SizedValue);
					int precision;

					// Fewer decimals for larger values: 123.456 shows as 123, 12.345 as 12.3,
					// 1.2345 as 1.23.
					if (System.Math.Abs(roundedDisplayedValueToSize) > 99)
					{
						precision = 0;
					}
					else if (System.Math.Abs(roundedDisplayedValueToSize) > 9)
					{
						precision = 1;
					}
					else
					{
						precision = 2;
					}

					return System.Math.Round(roundedDisplayedValueToSize, precision).ToString(System.Threading.Thread.CurrentThread.CurrentCulture);
				}
			}
		}

		/// <summary>
		/// Gets a list of displayed values
		/// </summary>
		public ObservableCollection<string> DisplayedValueStringCollection
		{
			get
			{
				ObservableCollection<string> stagedDisplayedValueStringCollection = new ObservableCollection<string>();
				for (int i = 0; i < this.availableValuesItem.Count; i++)
				{
					stagedDisplayedValueStringCollection.Add(this.ConvertToDisplayedValue(this.availableValuesItem[i]));
				}

				return stagedDisplayedValueStringCollection;
			}
		}

		/// <summary>
		/// Gets or sets list of available values.
		/// </summary>
		protected List<double> AvailableValues
		{
			get
			{
				return this.availableValuesItem;
			}

			set
			{
				this.availableValuesItem = value;
			}
		}

		/// <inheritdoc />
		public override string DisplayedValue
		{
			get
			{
				return this.ConvertToDisplayedValue(this.Value);
			}

			set
			{
				double internalValue;

				// Try to convert the value in current culture
				try
				{
					// Current culture is tried first so a local decimal separator such as "1,5" is
					// read correctly.
					internalValue = double.Parse(value, NumberStyles.Float, CultureInfo.CurrentCulture);
				}
				catch (FormatException)
				{
					// Try to convert the value in invariant culture
					try
					{
						// Reached on a format error in the current culture, which is retried in
						// invariant culture.
						internalValue = Convert.ToDouble(value, CultureInfo.InvariantCulture);
					}
					catch (FormatException exV)
					{
						this.SendWrongInputMessage(exV);
						return;
					}
					catch (OverflowException ov)
					{
						this.SendWrongInputMessage(ov);
						return;
					}
				}
				catch (InvalidCastException exU)
				{
					this.SendWrongInputMessage(exU);
					return;
				}
				catch (OverflowException ou)
				{
					this.SendWrongInputMessage(ou);
					return;
				}

				try
				{
					// The parsed text is in display units and is converted back to stored units
					// before being compared with the stored value.
					double valueToApply = this.ConvertDisplayableValueToValue(internalValue);
					if (this.Value != valueToApply)
					{
						this.SetByDelegateValue(valueToApply, value);
					}
				}
				catch (OverflowException exO)
				{
					this.SendWrongInputMessage(exO);
					return;
				}
			}
		}

		/// <summary>
		/// Gets or sets the minimum value.
		/// </summary>
		public double Minimum
		{
			get { return this.minimumValue; }
			set
			{
				this.minimumValue = value;
				this.hasAMinimumValue = true;
				// Assigning a limit tests the current value at once and throws if it is now out of
				// range, after the limit is already stored.
				this.TestMinimumValue(this.Value);

				// Run-time changes are copied into the serialized range; values loaded during
				// initialization are reloaded from XML instead.
				if (this.IsInitialized)
				{
					UpdateValueRange();
				}
			}
		}

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		public double Maximum
		{
			get { return this.maximumValue; }
			set
			{
				this.maximumValue = value;
				this.hasAMaximumValue = true;
				this.TestMaximumValue(this.Value);

				if (this.IsInitialized)
				{
					UpdateValueRange();
				}
			}
		}

		#endregion Properties

		#region Public methods

		private void UpdateValueRange()
		{
			if (_valueRange == null)
			{
				_valueRange = new ValueRange();
			}

			_valueRange.HasAMaximumValue = hasAMaximumValue;
			_valueRange.HasAMinimumValue = hasAMinimumValue;
			_valueRange.IsMaximumAuthorizedValue = isMaximumAuthorizedValue;
			_valueRange.IsMinimumAuthorizedValue = isMinimumAuthorizedValue;
			_valueRange.MaximumValue = maximumValue;
			_valueRange.MinimumValue = minimumValue;
		}

		/// <summary>
		/// Update the Maximum Limit of the property
		/// </summary>
		/// <param name="newProperty">property with new value</param>
		public void UpdateMaximumLimit(DoubleElectricalProperty newProperty)
		{
			this.hasAMaximumValue = newProperty.hasAMaximumValue;
			this.isMaximumAuthorizedValue = newProperty.isMaximumAuthorizedValue;
			// Flags are copied first because the Maximum setter sets hasAMaximumValue to true and
			// tests the current value with the new strictness.
			if (newProperty.hasAMaximumValue)
			{
				this.Maximum = newProperty.Maximum;
			}
			else if (this.IsInitialized)
			{
				UpdateValueRange();
			}
		}

		/// <summary>
		/// Update the Value of the property
		/// </summary>
		/// <param name="newProperty">property with new value</param>
		public void UpdateValueWithDefaultValue(ElectricalPropertyTyped<double> newProperty)
		{
			try
			{
				// Values outside this property's limits are ignored silently and the current value
				// is kept.
				this.TestValue(newProperty.Value);
				this.Value = newProperty.Value;
			}
			catch (ArgumentOutOfRangeException)
			{
				// Value not applicable
			}
		}

		/// <summary>
		/// Gets the maximum value converted to displayed unit.
		/// </summary>
		public string MaximumDisplayedValue
		{
			get
			{
				return this.ConvertToDisplayedValue(this.maximumValue);
			}
		}

		/// <summary>
		/// Gets the minimum value converted to displayed unit.
		/// </summary>
		public string MinimunDisplayedValue
		{
			get
			{
				return this.ConvertToDisplayedValue(this.minimumValue);
			}
		}

		#endregion Public methods

		#region Protected methods

		/// <inheritdoc />
		protected override double ApplyPower10RatioAndRouding(double valueToConvert)
		{
			// Divides by 10^(Power10Ratio × DisplayRatio), then rounds to the shared precision;
			// for example a ratio of 3 with DisplayRatio 1 shows 2500 as 2.5.
			return System.Math.Round(valueToConvert / System.Math.Pow(10, Convert.ToDouble(this.Power10Ratio, CultureInfo.InvariantCulture) * Convert.ToDouble(this.DisplayRatio, CultureInfo.InvariantCulture)), ElectricalResourcesResources.Instance.Precision);
		}

		/// <inheritdoc />
		protected override string ConvertToDisplayedValue(double valueToConvert)
		{
			// Test if value is set to 'infinity' or 'undetermined'
			if (double.IsInfinity(valueToConvert) || double.IsNaN(valueToConvert))
			{
				return this.ApplyPower10RatioAndRouding(valueToConvert).ToString(CultureInfo.CurrentCulture);
			}
			else
			{
				double roundedDisplayedValue = this.ApplyPower10RatioAndRouding(valueToConvert);
				int precision;

				double absRoundDisplayedValue = Math.Abs(roundedDisplayedValue);
				if (absRoundDisplayedValue > 99)
				{
					precision = 0;
				}
				else if (absRoundDisplayedValue > 9)
				{
					precision = 1;
				}
				else if (absRoundDisplayedValue < 1)
				{
					// Values below 1 keep three decimals so small quantities do not round to zero,
					// e.g. 0.0456 shows as 0.046.
					precision = 3;
				}
				else
				{
					precision = 2;
				}

				double roundValue = System.Math.Round(roundedDisplayedValue, precision);
				string displayedValue = roundValue.ToString(CultureInfo.CurrentCulture);

				return displayedValue;
			}
		}

		/// <inheritdoc />
		protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
		{
			XmlNode minNode = (propertyNode as XmlNode).SelectSingleNode("Min");

			this.hasAMinimumValue = minNode != null;

			if (this.hasAMinimumValue)
			{
				this.minimumValue = double.Parse(minNode.InnerText, CultureInfo.InvariantCulture);
				XmlAttribute attributeStrict = minNode.Attributes["strict"];

				if (attributeStrict != default(XmlAttribute))
				{
					// strict="true" means the limit itself is rejected; without the attribute the
					// limit stays exclusive.
					this.isMinimumAuthorizedValue = !bool.Parse(attributeStrict.Value);
				}
			}
		}

		/// <inheritdoc />
		protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
		{
			XmlNode maxNode = (propertyNode as XmlNode).SelectSingleNode("Max");

			this.hasAMaximumValue = maxNode != null;

			if (this.hasAMaximumValue)
			{
				this.maximumValue = double.Parse(maxNode.InnerText, CultureInfo.InvariantCulture);
				XmlAttribute attributeStrict = maxNode.Attributes["strict"];

				if (attributeStrict != default(XmlAttribute))
				{
					this.isMaximumAuthorizedValue = !bool.Parse(attributeStrict.Value);
				}
			}
		}

		/// <inheritdoc />
		protected override void LoadValueSettings(IXPathNavigable propertyNode)
		{
			XmlNode node = (propertyNode as XmlNode).SelectSingleNode("Value");
			if (node != null)
			{
				XmlAttribute att = node.Attributes["defaultValue"];
				if (att != default(XmlAttribute))
				{
					double defaultValue = Convert.ToDouble(att.Value, CultureInfo.InvariantCulture);
					this.Value = defaultValue;
				}
			}

			this.DefaultValue = this.Value;
		}

		/// <inheritdoc />
		public override void WriteDefaultValue()
		{
			base.WriteDefaultValue();
		}

		/// <inheritdoc />
		public void WriteDefaultValue(bool isLocked)
		{
			base.WriteDefaultValue(isLocked);
		}

		/// <inheritdoc />
		protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
		{
			// Always replaced, so the list is never null after loading, even with no RangeValues
			// node.
			this.availableValuesItem = new List<double>();

			XmlNode rangeValuesNode = (propertyNode as XmlNode).SelectSingleNode("RangeValues");
			if (rangeValuesNode != null)
			{
				if (rangeValuesNode.Attributes["checkAuthorizedValue"] != null)
				{
					this.CheckAuthorizedValue = bool.Parse(rangeValuesNode.Attributes["checkAuthorizedValue"].Value);
				}

				XmlNodeList availableValuesNodes = rangeValuesNode.SelectNodes("Value");
				foreach (XmlNode node in availableValuesNodes)
				{
					this.availableValuesItem.Add(double.Parse(node.InnerText, CultureInfo.InvariantCulture));
				}
			}
		}

		/// <inheritdoc />
		protected override void TestValue(double valueToTest)
		{
			// Minimum is tested first, so a value breaking both limits reports the minimum error.
			this.TestMinimumValue(valueToTest);
			this.TestMaximumValue(valueToTest);
		}

		/// <summary>
		/// Test if the value has a minimum value and if so if the value is acceptable.
		/// </summary>
		/// <param name="valueToTest">new value to be applied to the property</param>
		private void TestMinimumValue(double valueToTest)
		{
			if (this.hasAMinimumValue)
			{
				bool isLessThanTheMinimum = false;
				double testedValue = this.minimumValue;
				if (this.isMinimumAuthorizedValue)
				{
					if (valueToTest < testedValue)
					{
						isLessThanTheMinimum = true;
					}
				}
				else
				{
					// Non-strict limits are exclusive by default: a value equal to the minimum is
					// rejected.
					if (valueToTest <= testedValue)
					{
						isLessThanTheMinimum = true;
					}
				}

				if (isLessThanTheMinimum)
				{
					if (this.isMinimumAuthorizedValue)
					{
						throw this.GetUnderMinimumException(valueToTest, this.Minimum, this.ShortLabel);
					}
					else
					{
						throw this.GetUnderMinimumStrictlyException(valueToTest, this.Minimum, this.ShortLabel);
					}
				}
			}
		}

		/// <inheritdoc />
		protected override void LoadAfterDeserialization(Type type)
		{
			XmlNode propertyList = null;

			try
			{
				propertyList = (XmlNode)PropertyCache.GetPropertyNode(type, Key);

				if (propertyList != null)
				{
					// Without a saved range the limits come from the XML settings; with one,
					// run-time limits are restored.
					if (_valueRange == null)
					{
						this.LoadMinimumValueSettings(propertyList);
						this.LoadMaximumValueSettings(propertyList);
					}
					else
					{
						hasAMaximumValue = _valueRange.HasAMaximumValue;
						hasAMinimumValue = _valueRange.HasAMinimumValue;
						isMaximumAuthorizedValue = _valueRange.IsMaximumAuthorizedValue;
						isMinimumAuthorizedValue = _valueRange.IsMinimumAuthorizedValue;
						maximumValue = _valueRange.MaximumValue;
						minimumValue = _valueRange.MinimumValue;
					}

					this.LoadMksaUnitSettings(propertyList);
					this.LoadDisplayRatioSettings(propertyList);
					this.LoadPower10RatioSettings(propertyList);
					this.LoadIsAutomaticallyLockedBySetDisplayValue(propertyList);
				}
				else
				{
					if (type.GetInterface(typeof(IHasElectricalProperty).FullName) == null)
					{
						throw new FileNotFoundException(ElectricalEquipmentExceptionResources.GetString("Properties.All.ParamFile.Error.Missing", new String[] { }));
					}

					// Walks up to the first base type with a different name before loading from
					// it.
					for (string typeName = type.Name; typeName == type.Name; type = type.BaseType)
					{
					}

					this.Load(type);
				}
			}
			catch (FileNotFoundException)
			{
				// A missing settings file is tolerated; the limits keep their previous values.
				propertyList = null;
			}
		}

		/// <summary>
		/// Test if the value has a maximum value and id so if the value is acceptable.
		/// </summary>
		/// <param name="valueToTest">new value to be applied to the property</param>
		private void TestMaximumValue(double valueToTest)
		{
			if (this.hasAMaximumValue)
			{
				bool isMoreThanTheMaximum = false;
				double testedValue = this.maximumValue;
				if (this.isMaximumAuthorizedValue)
				{
					if (valueToTest > testedValue)
					{
						isMoreThanTheMaximum = true;
					}
				}
				else
				{
					if (valueToTest >= testedValue)
					{
						isMoreThanTheMaximum = true;
					}
				}

				if (isMoreThanTheMaximum)
				{
					double maximum = 0;
					// For these temperature keys only the strict message shows the maximum rounded
					// to a whole number; the inclusive message uses the raw value.
					if (Key == "EC.NET.ATT.CablesAirAmbientTemperature" || Key == "EC.NET.ATT.CablesGroundAmbientTemperature" || Key == "EC.NET.ATT.BtsAirAmbientTemperature")
					{
						maximum = Math.Round(this.Maximum, 0);
					}
					else
					{
						maximum = this.Maximum;
					}

					if (this.isMaximumAuthorizedValue)
					{
						throw this.GetOverMaximumException(valueToTest, this.Maximum, this.ShortLabel);
					}
					else
					{
						throw this.GetOverMaximumStrictlyException(valueToTest, maximum, this.ShortLabel);
					}
				}
			}
		}

		/// <inheritdoc />
		protected override IDictionary GetValueList(IXPathNavigable propertyNode)
		{
			XmlNode rangeValuesNode = (propertyNode as XmlNode).SelectSingleNode("RangeValues");

			Dictionary<double, string> localValueList = new Dictionary<double, string>();

			if (rangeValuesNode != null)
			{
				foreach(XmlNode node in rangeValuesNode.SelectNodes("Value"))
				{
					double value = double.Parse(node.InnerText, CultureInfo.InvariantCulture);
					// Labels here are only scaled and rounded, without the magnitude-based
					// precision GetValueList() applies.
					string displayedValue = this.ApplyPower10RatioAndRouding(value).ToString(CultureInfo.CurrentCulture);
					localValueList.Add(value, displayedValue);
				}
			}

			return localValueList;
		}

		/// <inheritdoc />
		public override IDictionary GetValueList()
		{
			Dictionary<double, string> localValueList = new Dictionary<double, string>();

			for (int i = 0; i < this.availableValuesItem.Count; i++)
			{
				double value = availableValuesItem[i];
				string displayedValue = this.ConvertToDisplayedValue(value);
				// Duplicate values in AvailableValues make Add throw.
				localValueList.Add(value, displayedValue);
			}

			return localValueList;
		}

		/// <summary>
		/// Gets a string representing the value of this property.
		/// </summary>
		/// <returns>Value of this property.</returns>
		public override string ToString()
		{
			return this.CurrentValue.ToString(CultureInfo.CurrentCulture);
		}

		#endregion Protected methods
	}
}
