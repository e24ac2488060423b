using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Globalization;
using System.Threading;
using System.Xml;
using System.Xml.XPath;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Exceptions;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    /// <summary>
    /// Integer property restricted to an observable list of authorized values. Each value is paired
    /// with a display text that has the power-of-ten scaling applied.
    /// </summary>
    [Serializable]
    public class IntegerCollectionElectricalProperty : IntegerElectricalProperty, IListElectricalProperty<int>
    {

        private ObservableCollection<int> _authorizedValues = new ObservableCollection<int>();
        /// <summary>
        /// Give the dictionnary of value and his displayed values
        /// </summary>
        private Dictionary<int, string> _valuelist = new Dictionary<int, string>();


        #region Constructors

        public IntegerCollectionElectricalProperty(AbstractAssemblyResources assemblyResources, String key, Type type, IHasElectricalProperty ownerObject, String ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
            // The handler keeps _valuelist in step with the authorized values. It is attached only
            // in the constructor, so the collection must be cleared rather than replaced
            // elsewhere.
            this._authorizedValues.CollectionChanged += authorizedValues_CollectionChanged;
        }
        #endregion
        #region Properties

        public ObservableCollection<int> AuthorizedValues
        {
            get
            {
                return this._authorizedValues;
            }
        }

        /// <summary>
        /// Gets the displayed value StringCollection.
        /// </summary>
        public ObservableCollection<String> DisplayedValueStringCollection
        {
            get
            {
                ObservableCollection<String> displayedValueStringCollection = new ObservableCollection<String>();
                for (int i = 0; i < AuthorizedValues.Count; i++)
                {
                    displayedValueStringCollection.Add(ApplyPower10RatioAndRouding(AuthorizedValues[i]).ToString(CultureInfo.CurrentCulture));
                }
                return displayedValueStringCollection;
            }
        }
        public String SizedDisplayedValue
        {
            get
            {
                // The integer scaling truncates. With a ratio of 3, a SizedValue of 1500 displays
                // as 1.
                return ApplyPower10RatioAndRouding(this.SizedValue).ToString(Thread.CurrentThread.CurrentCulture);
            }
        }

        new public Dictionary<int, string> ValueList
        {
            get
            {
                // Hides the base ValueList and returns the same dictionary instance, so callers
                // that add to it change the stored list.
                return this.GetValueList() as Dictionary<int, string>;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Node loading on minimum values.
        /// <br>The integer type has no minimum value notion.
        /// </summary>
        /// <param name="propertyNode">XmlNode of the property.</param>
        protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
        {
            //IntegerStringCollection Length Has No Minimum
        }

        /// See <see cref="ElectricalPropertyTyped.LoadMaximumValueSettings"/>
        protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
        {
            base.LoadMaximumValueSettings(propertyNode);
        }

        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            XmlNode valueNode = ((XmlNode)propertyNode).SelectSingleNode("Value");
            if (valueNode != null)
            {
                XmlAttribute attribut = valueNode.Attributes["defaultValue"];
                if (attribut != null)
                {
                    // A Value node takes precedence over RangeValues. A Value node without
                    // defaultValue leaves Value unchanged.
                    int valeurDefaut = Convert.ToInt32(attribut.Value, CultureInfo.InvariantCulture);
                    this.Value = valeurDefaut;
                }
            }
            else
            {
                XmlNode rangeNode = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
                if (rangeNode != null)
                {
                    XmlAttribute attribut = rangeNode.Attributes["defaultValue"];
                    if (attribut != null)
                    {
                        this.Value = int.Parse(attribut.Value, CultureInfo.InvariantCulture);
                    }
                    else
                    {
                       // the first value of the list
                       this.Value = _authorizedValues[0];
                    }
                }
            }
            this.DefaultValue = this.Value;
        }

        /// See <see cref="ElectricalPropertyTyped.LoadRangeValuesSettings"/>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        {
            if (this._authorizedValues == null)
            {
                this._authorizedValues = new ObservableCollection<int>();
            }
            else
            {
                // Clearing raises a Reset event, which empties _valuelist, before the new values
                // are added.
                this._authorizedValues.Clear();
            }
            XmlNode rangeNode = ((XmlNode)propertyNode).SelectSingleNode("RangeValues");
            if (rangeNode != null)
            {
                XmlNodeList valuesList = rangeNode.SelectNodes("Value");
                foreach (XmlNode valueNode in valuesList)
                {
                    // Each Add raises CollectionChanged, which already fills _valuelist. The loop
                    // below then only covers values already present.
                    this._authorizedValues.Add(int.Parse(valueNode.InnerText, CultureInfo.InvariantCulture));
                }
            }
            foreach (int value in this._authorizedValues)
            {
                if (!this._valuelist.ContainsKey(value))
                {
                    int _value = ApplyPower10RatioAndRouding(value);
                    String _displayValue = _value.ToString(CultureInfo.CurrentCulture);
                    this.ValueList.Add(value, _displayValue);
                }
            }
        }

        /// <summary>
        /// Gets an entry Dictionary
        /// </summary>
        /// <returns>The IDictionary containing the value and displayed value.</returns>
        public override IDictionary GetValueList()
        {
            if (this._valuelist == null)
            {
                this._valuelist = new Dictionary<int, string>();
            }
            return this._valuelist;
        }

        /// <summary>
        /// Updates the uthorized Values
        /// </summary>
        /// <param name="authorizedValues"></param>
        /// <param name="newValue"></param>
        public virtual void UpdateAuthorizedValues(IList<int> authorizedValues, int newValue)
        {
            if (this._authorizedValues == null)
            {
                this._authorizedValues = new ObservableCollection<int>();
            }
            else
            {
                this._authorizedValues.Clear();               
            }
            foreach (int newAutorisedValue in authorizedValues)
            {
                this._authorizedValues.Add(newAutorisedValue);
            }

            // An empty list marks the property as not applicable and leaves Value untouched.
            // Otherwise newValue is assigned after the list is replaced.
            if (this._authorizedValues != null && this._authorizedValues.Count > 0)
            {
                this.IsApplicable = true;
                this.Value = newValue;
            }
            else
            {
                this.IsApplicable = false;
            }
            OnPropertyChanged("AllowedDisplayedValues");
            
        }

        void authorizedValues_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:          
                    foreach (int i in e.NewItems)
                    {
                        if (!this._valuelist.ContainsKey(i))
                        {
                            // Duplicates in the authorized list keep their first display text.
                            this._valuelist.Add(i, this.ApplyPower10RatioAndRouding(i).ToString(CultureInfo.CurrentCulture));
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    {
                        this._valuelist.Clear();
                        break;
                    }
                // Remove and Replace are not mirrored, so _valuelist can keep entries for values
                // that have been removed.
                default:
                    break;
            }

            OnPropertyChanged("ValueList");
        
        }
        
        #endregion
    }
}
