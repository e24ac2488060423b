namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Globalization;
	using System.Xml;
	using System.Xml.XPath;
	using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

	/// <summary>
	/// A generic double property which can only have the authorized values in AvailableValues.
	/// </summary>
	[Serializable]
	public class DoubleHashtableElectricalProperty : DoubleElectricalProperty, IListElectricalProperty<double>
	{
		#region Fields
		/// <summary>
		/// list of couple of a value from a string collection property/ list of available values.
		/// </summary>
		private Dictionary<string, List<double>> _doubleCollectionHastableItem;
		/// <summary>
		/// Default value for each value of the linked property, in stored units.
		/// </summary>
		private Dictionary<string, double> defaultDoubleCollectionHastableItem;
		#endregion Fields

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DoubleHashtableElectricalProperty"/> class.
		/// </summary>
		/// <param name="assemblyResources">Resources of the current assembly</param>
		/// <param name="key">Key for resource retrieval</param>
		/// <param name="type">Type of the entity having the property. Can't be generic enough to keep the capability to display it's type name</param>
		/// <param name="ownerObject">Owner object. Represents the object having the current property. Can't be generic enough to keep the capability to get the value from it</param>
		/// <param name="ownerObjectPropertyName">Name of the property in the parent entity for property change notification.</param>
		public DoubleHashtableElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
			: base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
		{
		}

		/// <summary>
		/// Gets or sets list of available default values for the different items of the linked property.
		/// </summary>
		protected Dictionary<string, double> DefaultDoubleCollectionHastableItem
		{
			get
			{
				return this.defaultDoubleCollectionHastableItem;
			}

			set
			{
				this.defaultDoubleCollectionHastableItem = value;
			}
		}
		#endregion Constructors

		#region Properties
		/// <inheritdoc />
		public override ElectricalProperty LinkedElectricalProperty
		{
			get
			{
				return base.LinkedElectricalProperty;
			}

			set
			{
				if (base.LinkedElectricalProperty != null)
				{
					base.LinkedElectricalProperty.ValueChanged -= this.LinkedElectricalProperty_ValueChanged;
				}

				base.LinkedElectricalProperty = value;
				// The handler of the previous linked property is removed above, so each change is
				// handled once.
				base.LinkedElectricalProperty.ValueChanged += this.LinkedElectricalProperty_ValueChanged;
				this.SetValueAccordingToLinkedProperty();
			}
		}

		/// <summary>
		/// Gets a list of couple of value/displayed value.
		/// </summary>
		public Dictionary<double, string> ValueList
		{
			get
			{
				return this.GetValueList() as Dictionary<double, string>;
			}
		}
		#endregion Properties

		#region Private Method
		/// <summary>
		/// Calls when value changed in the linkedElectrical property.
		/// </summary>
		/// <param name="sender">event sender.</param>
		/// <param name="e">event argument passed.</param>
		private void LinkedElectricalProperty_ValueChanged(object sender, EventArgs e)
		{
			SetValueAccordingToLinkedProperty();

			OnPropertyChanged("ValueList");
			OnPropertyChanged("AllowedDisplayedValues");

			// if there are some modification on liked property we must test value by taking in account relation between the 2 propertes
			string linkedValue = sender.ToString();
			if (linkedValue != null && this.DefaultDoubleCollectionHastableItem.ContainsKey(linkedValue))
			{
				this.Value = this.DefaultDoubleCollectionHastableItem[linkedValue];
			}
		}

		private void SetValueAccordingToLinkedProperty()
		{
			string strValue = string.Empty;
			if (this.LinkedElectricalProperty.GetType() == typeof(StringCollectionElectricalProperty))
			{
				strValue = ((StringCollectionElectricalProperty)LinkedElectricalProperty).Value;
			}

			// Const ValueList = The result of the GetValueList();
			if (this.ValueList != null)
			{
				// Compares the raw value with the raw values of the list.
				if (this.ValueList.ContainsKey(this.Value) == true)
				{
					// no more change needed
					return;
				}
			}
			if (this.defaultDoubleCollectionHastableItem.Count > 0)
			{
				// The linked property's text is tried first; the StringCollection value is used
				// only when that text is not a key.
				if (this.defaultDoubleCollectionHastableItem.ContainsKey(this.LinkedElectricalProperty.ToString()))
				{
					double value = (double)this.defaultDoubleCollectionHastableItem[this.LinkedElectricalProperty.ToString()];
					this.SetByDelegateValue(value, ApplyPower10RatioAndRouding(value).ToString(CultureInfo.CurrentCulture));
				}
				else if (this.defaultDoubleCollectionHastableItem.ContainsKey(strValue))
				{
					double value = (double)this.defaultDoubleCollectionHastableItem[strValue];
					this.SetByDelegateValue(value, ApplyPower10RatioAndRouding(value).ToString(CultureInfo.CurrentCulture));
				}
			}
		}
		#endregion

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
			foreach (string value in this._doubleCollectionHastableItem.Keys)
			{
				int i = 0;
				// The first listed value is the fallback default, so every RangeValues group needs
				// at least one Value.
				double defaultValue = this._doubleCollectionHastableItem[value][i];

				// The key is put into the XPath text as is, so a value holding a quote breaks the
				// query.
				XmlNode node = ((XmlNode)propertyNode).SelectSingleNode("RangeValues[@value='" + value + "']");
				if (node != null)
				{
					XmlNode att = node.SelectSingleNode("@defaultValue");
					if (att != default(XmlNode))
					{
						defaultValue = double.Parse(att.InnerText, CultureInfo.InvariantCulture);

						// We increment the unit ratio from form configuration
						defaultValue = defaultValue * Math.Pow(10, Convert.ToDouble(this.Power10Ratio, CultureInfo.InvariantCulture));
					}
				}

				this.defaultDoubleCollectionHastableItem.Add(value, defaultValue);
			}
		}

		/// <inheritdoc />
		protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
		{
			this._doubleCollectionHastableItem = new Dictionary<string, List<double>>();
			this.defaultDoubleCollectionHastableItem = new Dictionary<string, double>();

			XmlNodeList rangeValuesNodes = (propertyNode as XmlNode).SelectNodes("RangeValues");
			if (rangeValuesNodes != null)
			{
				foreach (XmlNode node in rangeValuesNodes)
				{
					// Each group must carry a value attribute, and repeated values make Add throw.
					string value = node.SelectSingleNode("@value").InnerText;
					XmlNodeList availableValuesNodes = node.SelectNodes("Value");
					List<double> availableValuesItem = new List<double>();
					foreach (XmlNode distanceNode in availableValuesNodes)
					{
						double tempValue = double.Parse(distanceNode.InnerText, CultureInfo.InvariantCulture);

						// We increment/decrement the unit ratio from form configuration
						tempValue = tempValue * Math.Pow(10, Convert.ToDouble(this.Power10Ratio, CultureInfo.InvariantCulture));

						availableValuesItem.Add(tempValue);
					}

					this._doubleCollectionHastableItem.Add(value, availableValuesItem);
				}
			}
		}

		/// <inheritdoc />
		protected override void TestValue(double valueToTest)
		{
			if (this.LinkedElectricalProperty != null && this._doubleCollectionHastableItem.Count > 0)
			{
				List<double> valuesList = this._doubleCollectionHastableItem[this.LinkedElectricalProperty.ToString()];
				// The value and each authorized value are compared as printed in current-culture text.
				if (valuesList.Exists(v => v.ToString(CultureInfo.CurrentCulture) == valueToTest.ToString(CultureInfo.CurrentCulture)) == false)
				{
					List<double> authorizedVal = new List<double>();

					for (int i = 0; i < valuesList.Count; i++)
					{
						double value = ApplyPower10RatioAndRouding(valuesList[i]);
						authorizedVal.Add(value);
					}

					double invalidValue = ApplyPower10RatioAndRouding(valueToTest);

					string message = this.GetMessageForPropertyValueOutOfRangeException(invalidValue, authorizedVal);

					throw new ArgumentOutOfRangeException("valueToTest", message);
				}
			}
		}

		/// <inheritdoc />
		public override IDictionary GetValueList()
		{
			Dictionary<double, string> localValueList = new Dictionary<double, string>();

			// An unknown linked value gives an empty list, not an error.
			if (this._doubleCollectionHastableItem.ContainsKey(this.LinkedElectricalProperty.ToString()) == false)
			{
				return localValueList;
			}

			List<double> value = this._doubleCollectionHastableItem[this.LinkedElectricalProperty.ToString()];

			for (int i = 0; i < value.Count; i++)
			{
				double prop = value[i];
				string displayedValue = this.ConvertToDisplayedValue(value[i]);
				localValueList.Add(prop, displayedValue);
			}

			return localValueList;
		}
		#endregion Protected methods
	}
}
