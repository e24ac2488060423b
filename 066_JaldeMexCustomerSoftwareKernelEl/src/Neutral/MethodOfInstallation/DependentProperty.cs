using System;
using System.Collections.Generic;
using System.Xml.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    /// <summary>
    /// One node's view of an electrical property: the column name it matches in the rule files and
    /// the property it drives.
    /// </summary>
    [Serializable]
    public abstract class DependentProperty
    {
        /// <summary>
        /// gets the name of the property to be used in the file
        /// </summary>
        public string PropertyName { get; set; }
        /// <summary>
        /// gets the store electrical property with all its controls for displaying in UI
        /// </summary>
        public ElectricalProperty Property { get; set; }

        /// <summary>
        /// Applicability is decided from the first value only, before any value is applied; a
        /// leading "NA" skips setting values altogether. An empty list throws on the index.
        /// </summary>
        public void SetValues(List<string> values)
        {
            HandleNaValue(values);
            if (Property.IsApplicable)
            {
                SetApplicableValues(values);
            }
        }

        void HandleNaValue(List<string> values)
        {
            HandleNaValue(values[0]);
        }

        void HandleNaValue(string value)
        {
            bool onSet = true;
            // "NA" is matched ignoring case here, but row matching below compares "NA" with exact
            // case.
            if (value.Equals("NA", StringComparison.OrdinalIgnoreCase))
            {
                onSet = false;
            }
            Property.IsApplicable = onSet;
        }

        /// <summary>
        /// A row lacking this column never matches, so rows must carry every column used in the
        /// tree.
        /// </summary>
        public bool DoesRowContainsPropertyValue(XContainer row)
        {
            if (row.Element(PropertyName) == null)
            {
                return false;
            }
            string elementValue = row.Element(PropertyName).Value;
            if (Property.IsApplicable)
            {
                return DoesPropertyEqualsValue(elementValue);
            }
            else
            {
                // When not applicable, only rows marked "NA" match, whatever value the property
                // still holds.
                return elementValue.Equals("NA");
            }
        }

        protected virtual bool DoesPropertyEqualsValue(string elementValue)
        {
            // Compared as exact text, so "1" and "1.0" differ; subclasses widen this for ranges.
            return elementValue.Equals(Property.ReadValue().ToString());
        }


        internal void LoadDefaultValue(string defaultValue)
        {
            HandleNaValue(defaultValue);
            if (Property.IsApplicable)
            {
                LoadApplicableDefaultValue(defaultValue);
            }
        }

        internal virtual void LoadApplicableDefaultValue(string defaultValue)
        {
            Property.WriteValue(defaultValue);
        }

        /// <summary>
        /// Expects "min..max", for example "2..6" gives "2" and "6"; a text without ".." throws on
        /// the second index.
        /// </summary>
        protected static StringBounds ParseBoundsAsString(string value)
        {
            string[] values = value.Split(new string[] { ".." }, StringSplitOptions.RemoveEmptyEntries);
            return new StringBounds(values[0], values[1]);
        }

        /// <summary>
        /// called when user choose a new value to set on this property.
        /// The method must assign all values if the control property has more than 1 value
        /// </summary>
        /// <param name="values">values to set to current electrical properties</param>
        protected abstract void SetApplicableValues(List<string> values);
    }

    /// <summary>
    /// Tree node; the parent link lets row matching walk from a node up to the root.
    /// </summary>
    [Serializable]
    public class DependentPropertyNode
    {
        public DependentPropertyNode(DependentProperty dependPropertyInfo)
        {
            DependentProperty = dependPropertyInfo;
            Childs = new List<DependentPropertyNode>();
        }

        public DependentPropertyNode(DependentProperty dependPropertyInfo, DependentPropertyNode parent) : this(dependPropertyInfo)
        {
            Parent = parent;
        }

        /// <summary>
        /// gets the dependend grid to represent the property
        /// </summary>
        public DependentProperty DependentProperty { get; set; }
        /// <summary>
        /// gets the direct children of this dependent property
        /// </summary>
        public List<DependentPropertyNode> Childs { get; set; }
        /// <summary>
        /// gets the direct grid parent of this grid
        /// </summary>
        public DependentPropertyNode Parent { get; set; }
    }

    [Serializable]
    public abstract class DependentPropertyTyped<TElectricalProperty> : DependentProperty where TElectricalProperty : ElectricalProperty
    {
        private DependentPropertyTyped(string propertyName, TElectricalProperty property)
        {
            PropertyName = propertyName;
            Property = property;
        }

        /// <summary>
        /// The column name is taken from the property's own name, so the XML columns must use the
        /// same names.
        /// </summary>
        protected DependentPropertyTyped(TElectricalProperty property) : this(property.OwnerObjectPropertyName, property)
        {
        }

        public TElectricalProperty TypedProperty
        {
            get
            {
                // Null if Property was later replaced with a property of another type.
                return Property as TElectricalProperty;
            }
        }
    }
}
