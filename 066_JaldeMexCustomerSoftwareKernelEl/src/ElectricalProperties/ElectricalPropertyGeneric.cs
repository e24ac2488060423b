using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using System.Xml.XPath;
using System.Xml;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using System.Collections.Generic;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{   
    /// <summary>
    /// Represents a property for device attributes.
    /// </summary>
    [Serializable]
    public class NetworkItemNameElectricalProperty : StringElectricalProperty
    {

        public NetworkItemNameElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject,
            string ownerObjectPropertyName) : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName) 
        {}

        public override string DisplayedValue
        {
            get
            {
                return this.Value;
            }
            set
            {
                if (Value != value)
                {
                    // Names are stored exactly as displayed, so the same string is passed as both
                    // stored and displayed value.
                    SetByDelegateValue(value, value);
                }
            }
        }
    }

    /// <summary>
    /// Represents a property for device attributes.
    /// </summary>
    [Serializable]
    public class BooleanElectricalProperty : ElectricalPropertyTyped<bool>
    {
        /// <summary>
        /// Initializes a new instance of the BooleanElectricalProperty class.
        /// </summary>
        /// <param name="ownerObject">The owner object.</param>
        /// <param name="ownerObjectPropertyName">Name of the owner object property.</param>
        public BooleanElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : base(assemblyResources, key, type, ownerObject, ownerObjectPropertyName)
        {
            // Key is set again here after the base constructor has received it.
            Key = key;
        }

        /// <summary>
        /// Gets or sets the internal displayed value.
        /// </summary>
        /// <value>The value.</value>
        public override string DisplayedValue
        {
            get
            {
                return LocalizeValue(this.Value);

            }
            set
            {
                // Comparing against the localized form means setting the text already shown causes
                // no write.
                if (LocalizeValue(this.Value) != value)
                {
                    // Any text other than the localized "true" label is stored as false.
                    SetByDelegateValue(GetValueForDisplayedValue(value), value);
                }
            }
        }
        #region protected Method

        /// <summary>
        /// Initializes the minimum value.
        /// </summary>
        /// <param name="propertyNode">Node of the property.</param>
        protected override void LoadMinimumValueSettings(IXPathNavigable propertyNode)
        { }

        /// <summary>
        /// Initializes the maximum value.
        /// </summary>
        /// <param name="propertyNode">Node of the property.</param>
        protected override void LoadMaximumValueSettings(IXPathNavigable propertyNode)
        { }

        /// <summary>
        /// Initializes the property.
        /// </summary>
        /// <param name="propertyNode">Node of the property.</param>
        protected override void LoadValueSettings(IXPathNavigable propertyNode)
        {
            // The navigable is expected to be an XmlNode; any other implementation yields null and
            // fails on the next line.
            XmlNode node = propertyNode as XmlNode;
            XmlNode valueNode = node.SelectSingleNode("Value");
            if (valueNode != null)
            {
                XmlAttribute defaultValueAttribute = valueNode.Attributes["defaultValue"];
                if (defaultValueAttribute != null)
                    this.CurrentValue = Boolean.Parse(defaultValueAttribute.Value);
            }
            // Value is read after CurrentValue may have been set from the file, so the default
            // equals the loaded value, or the prior value when the file gives none.
            DefaultValue = Value; // already converted
        }

        public override void WriteDefaultValue()
        {
            base.WriteDefaultValue();
        }

        /// <summary>
        /// Initializes the range values.
        /// </summary>
        /// <param name="propertyNode">Node of the property.</param>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        { }

        /// <summary>
        /// Gets the value list.
        /// </summary>
        /// <param name="propertyNode">Node of the property.</param>
        /// <returns></returns>
        protected override System.Collections.IDictionary GetValueList(IXPathNavigable propertyNode)
        {
            // The list always holds exactly the two localized labels, keyed by their bool values.
            Dictionary<bool, string> values = new Dictionary<bool, string>();
            values[true] = LocalizeValue(true);
            values[false] = LocalizeValue(false);

            return values;
        }

        /// <summary>
        /// Localize the specified value.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public virtual string LocalizeValue(bool value)
        {
            Type realType = this.Type;
            string result = null;
            while (realType != typeof(object))
            {
                // Resource keys take the form Key.TypeName.True or Key.TypeName.False, e.g.
                // "Enabled.Breaker.True"; the most derived type that has an entry wins.
                result = this.AssemblyResources.Dictionary.GetString(this.Key + "." + realType.Name + "." + value.ToString(CultureInfo.InvariantCulture));
                if (result != null)
                    return result;
                realType = realType.BaseType;
            }
            // With no resource at any level, the invariant "True" or "False" is shown.
            if (string.IsNullOrEmpty(result))
                result = value.ToString(CultureInfo.InvariantCulture);
            return result;
        }

        #endregion

        #region private Method

        /// <summary>
        /// Gets the value for displayed value.
        /// </summary>
        /// <param name="displayedValue">The displayed value.</param>
        /// <returns></returns>
        protected bool GetValueForDisplayedValue(string displayedValue)
        {
            // Matching is exact and case-sensitive against the current localized label.
            if (LocalizeValue(true) == displayedValue)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }

    [Serializable]
    [Obsolete("Not used anymore, but need to keep it for ascending compatibility ?")]
    public class CableInsulationDatabaseStringCollectionElectricalProperty : DatabaseStringCollectionElectricalProperty
    {
        [Obsolete("Not used anymore, but need to keep it for ascending compatibility ?")]
        public CableInsulationDatabaseStringCollectionElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : 
            base(assemblyResources,key, type, ownerObject, ownerObjectPropertyName)
        {
            // Constructing this type always throws NotSupportedException; it remains only so the
            // type can still be referenced.
            throw new NotSupportedException();
        }

        [Obsolete("Not used anymore, but need to keep it for ascending compatibility ?")]
        protected override void LoadDatabaseValues()
        {
            throw new NotSupportedException();
        }
    }
    [Serializable]
    [Obsolete("Not used anymore, but need to keep it for ascending compatibility ?")]
    public abstract class DatabaseStringCollectionElectricalProperty : StringCollectionElectricalProperty
    {
        #region abstract Method

        [Obsolete("Not used anymore, but need to keep it for ascending compatibility ?")]
        protected abstract void LoadDatabaseValues();
        #endregion

        #region protected Method

        [Obsolete("Not used anymore, but need to keep it for ascending compatibility ?")]
        protected DatabaseStringCollectionElectricalProperty(AbstractAssemblyResources assemblyResources, string key, Type type, IHasElectricalProperty ownerObject, string ownerObjectPropertyName)
            : 
            base(assemblyResources,key, type, ownerObject, ownerObjectPropertyName)
        {
            // Every derived constructor runs this one, so no subclass can be instantiated.
            throw new NotSupportedException();
        }

        /// <summary>
        /// Initializes the range values.
        /// </summary>
        /// <param name="propertyNode">Node of the property.</param>
        protected override void LoadRangeValuesSettings(IXPathNavigable propertyNode)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
