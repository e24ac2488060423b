using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml.XPath;

using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// String list property that maps localized or numerically scaled display texts back to their
    /// stored values through a reverse dictionary.
    /// </summary>
    [Serializable]
    public class ManualChoiceStringCollectionElectricalProperty : StringCollectionElectricalProperty
    {
        #region Fields

        private int _componentNumber;
        /// <summary>
        /// To store the finder of values with his dispalyed value
        /// to find correspondant value
        /// </summary>
        private readonly Dictionary<string, string> _findValueWithDisplayValueDictionary;
        #endregion Fields

        public int ComponentNumber
        {
            get { return _componentNumber; }
            set { _componentNumber = value; }
        }

        public ManualChoiceStringCollectionElectricalProperty(AbstractAssemblyResources assemblyResources, String key, Type type, IHasElectricalProperty ownerObject, String ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
            this._findValueWithDisplayValueDictionary = new Dictionary<string, string>();
            
        }
        public override IDictionary GetValueList()
        {
            Dictionary<string, string> resultHashtable = new Dictionary<string, string>();
            for (int i = 0; i < this.StringCollectionItem.Count; i++)
            {
                // Duplicate strings in StringCollectionItem throw ArgumentException.
                resultHashtable.Add(this.StringCollectionItem[i], this.LocalizeValue(this.StringCollectionItem[i]));
            }
            return resultHashtable;
        }
        protected override string LocalizeValue(string value)
        {
            string result = null;
            bool found = false;
            // Numeric scaling applies only when Power10Ratio is not zero. The text must parse in
            // the invariant culture.
            if (Power10Ratio != 0) // if we have a number convert it using power10
            {
                double numericValue;
                if (Double.TryParse(value, System.Globalization.NumberStyles.Number, CultureInfo.InvariantCulture, out numericValue))// is it a number?
                {
                    found = true;
                    result = ConvertDoubleToDisplayValue(numericValue);// convert into displayable
                }
            }
            if (!found)
            {
                // Walks from Type up to object, looking for the resource key Key.TypeName.value at
                // each level. The most derived match wins.
                for (Type baseType = Type; baseType != typeof(object); baseType = baseType.BaseType) // browse all subclasses and the base
                {
                    // Throws NullReferenceException when AssemblyResources is null.
                    result = AssemblyResources.Dictionary.GetString(Key + "." + baseType.Name + "." + value); // retrieve the value in the right assembly
                    if (result != null)  // the value exists in assembly
                    {
                        found = true;
                        break;
                    }
                }
            }
            if (!found)
            {
                result = value;
            }
            else if (result != null && !this._findValueWithDisplayValueDictionary.ContainsKey(result))
            {
                this._findValueWithDisplayValueDictionary.Add(result, value);
            }
            return result;
        }

        /// <summary>
        /// Gets the firstwhich is not null in DataValueList
        /// </summary>
        public String ObtainFirstNoneEmptyInValueList()
        {
            // Dictionary enumeration order is not guaranteed. Returns null when every key is null
            // or empty.
            foreach (String key in this.ValueList.Keys)
            {
                if (!string.IsNullOrEmpty(key))
                {
                    return key;
                }
            }
            return null;
        }

        public void SetValueWithFirstNoneEmptyInValueList()
        {
            this.Value = this.ObtainFirstNoneEmptyInValueList();
        }

        /// <summary>
        /// Gets the displayed values as a list of strings.
        /// </summary>
        public List<string> ToListString()
        {
            List<string> retour = new List<string>();

            foreach(String item in this.ValueList.Values)
            {
                if(item != null)
                {
                    retour.Add(item);
                }
                else
                {
                    retour.Add("null");
                }
            }

            return retour;
        }

        /// <summary>
        /// Find the value at index to immediately affect it to the property
        /// </summary>
        /// <param name="valueIndex">index of the value we needed</param>
        public void SelectInValueList(int valueIndex)
        {
            int i = 0;
            string valueTofind = null;

            // The index follows dictionary enumeration order. An out-of-range index leaves Value
            // unchanged.
            foreach(String item in this.ValueList.Keys)
            {
                if(i == valueIndex)
                {
                    valueTofind = item;
                    break;
                }
                i++;
            }
            if(valueTofind != null)
            {
                this.Value = valueTofind;
            }
        }

        protected override string GetValueForDisplayedValue(string displayedValue)
        {
            if(this._findValueWithDisplayValueDictionary.ContainsKey(displayedValue))
            {
                return this._findValueWithDisplayValueDictionary[displayedValue];
            }
            else
            {
                // Text that was never localized is treated as its own stored value.
                return displayedValue;
            }
        }

        /// <summary>
        /// Do not test value !!! with base because if not in the list it throws an exception.
        /// Simplified value an displayed value is done by localizeValue, and set by set property displayedValue before.
        /// only the set property Value is done after, and because the values are simplified value and dispaled value
        /// the value will be correct for sure...
        /// </summary>
        protected override void TestValue(string valueToTest)
        {
            //nothing is done  
        }

        protected double ApplyPower10RatioAndRouding(double valueToConvert)
        {
            // Rounds to the resource precision before the display rounding below.
            return System.Math.Round((valueToConvert / (System.Math.Pow(10, Convert.ToDouble(Power10Ratio, CultureInfo.InvariantCulture) * Convert.ToDouble(DisplayRatio, CultureInfo.InvariantCulture)))), ElectricalResourcesResources.Instance.Precision);
        }

        protected string ConvertDoubleToDisplayValue(double valueToConvert)
        {
            if ( double.IsInfinity(valueToConvert) ||  double.IsNaN(valueToConvert))
            {
                // Infinity and NaN skip the significance rounding and format as-is.
                return ApplyPower10RatioAndRouding(valueToConvert)+"";
            }
            double value = ApplyPower10RatioAndRouding(valueToConvert);

            int rounding;
            double valueToTestBase = System.Math.Abs(value);
            // Display precision depends on magnitude: 0 decimals above 99, 1 above 9, 3 below 1
            // and 2 otherwise.
            if (valueToTestBase > 99.0)
            {
                rounding = 0;//99.56 => 100
            }
            else if (valueToTestBase > 9.0)
            {
                rounding = 1;// 17.56 => 17.6
            }
            else if( valueToTestBase < 1)
            {
                rounding = 3;// 0.1234 => 0.123
            }
            else
            {
                rounding = 2;// 1.744 => 1.74
            }
            // ToString() uses the current culture, so the decimal separator follows the user's
            // locale.
            return System.Math.Round(value, rounding).ToString();
        }
    }
}
