using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using System.Collections.ObjectModel;

namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// One displayed annotation: a label plus the values and units of one or more electrical
    /// properties, refreshed as they change.
    /// </summary>
    [Serializable]
    public class Annotation
    {
        #region Declarations
        public event EventHandler<EventArgs> AnnotationValueChanged;
        public event EventHandler<EventArgs> AnnotationVisibilityChanged;

        //Propriété de comportement
        private Guid currentExploitationMode;
        private bool visibility = true;

        private string separator = " / ";
        private string groupementStart = "(";
        private string groupementEnd = ")";
        private string groupementMiddle = ";";
        /// <summary>
        /// A value of 0 or below turns grouping off; with 2, four values render as "(a;b) / (c;d)".
        /// </summary>
        private int groupedByNumber = -1;//Number of electrical properties value by groupement

        //Propriétés de lecture seule
        private ValueVisiblilityConverter internalValueVisiblilityConverter;
        private Dictionary<string, string> values;
        private Dictionary<string, string> units;
        private string label;
        private BusinessAnnotationDisplayMode displayMode;
        private ComponentAnnotations parent;
        private BusinessAnnotationTypes componentAnnotationType;
        private bool exploitationModeLinked;
        private Collection<ElectricalProperty> electricalProperties;

        #endregion

        #region Constructors 

        /// <summary>
        /// Overrides the default " / " separator and the grouping size after the main constructor
        /// has run.
        /// </summary>
        public Annotation(string label, string separator, int groupedByNumber, BusinessAnnotationDisplayMode showInDisplayMode, ElectricalProperty[] electricalPropertyArray, BusinessAnnotationTypes componentAnnotationType, bool displayUnit)
            : this(label, showInDisplayMode, electricalPropertyArray, componentAnnotationType, displayUnit)
        {

            this.separator = separator;
            this.groupedByNumber = groupedByNumber;
        }

        /// <summary>
        /// An annotation of a single property; a null property gives an annotation with no value.
        /// </summary>
        public Annotation(string label, BusinessAnnotationDisplayMode showInDisplayMode, ElectricalProperty electricalProperty, BusinessAnnotationTypes componentAnnotationType, bool displayUnit)
            : this(label, showInDisplayMode, electricalProperty == null ? null : new[] { electricalProperty }, componentAnnotationType, displayUnit)
        {
        }

        /// <summary>
        /// Subscribes to every property, and records the exploitation mode of the last one owned by
        /// a mode component.
        /// </summary>
        public Annotation(string label, BusinessAnnotationDisplayMode showInDisplayMode, ElectricalProperty[] electricalPropertyArray, BusinessAnnotationTypes componentAnnotationType, bool displayUnit)
        {
            this.label = label;
            this.componentAnnotationType = componentAnnotationType;
            this.displayMode = showInDisplayMode;
            electricalProperties = new Collection<ElectricalProperty>();
            values = new Dictionary<string, string>();
            units = new Dictionary<string, string>();

            if (electricalPropertyArray != null)
            {
                for (int i = 0; i < electricalPropertyArray.Length; i++)
                {
                    electricalProperties.Add(electricalPropertyArray[i]);
                    ExploitationElectricalNetworkComponent eenc = electricalPropertyArray[i].OwnerObject as ExploitationElectricalNetworkComponent;
                    if (eenc != null)
                    {
                        exploitationModeLinked = true;
                        currentExploitationMode = eenc.ExploitationModeId;
                    }

                    electricalPropertyArray[i].PropertyChanged += Annotation_PropertyChanged;
                    // Only the first property fills an empty label; after that the label is no
                    // longer empty.
                    if (string.IsNullOrEmpty(this.label)) //First property is used for the label if empty
                        if (!string.IsNullOrEmpty(electricalPropertyArray[i].AnnotationLabel))
                            this.label = electricalPropertyArray[i].AnnotationLabel + ":";
                        else
                            this.label = electricalPropertyArray[i].ShortLabel + " : ";


                    // Duplicate property keys throw here, since values is keyed by property Key.
                    values.Add(electricalPropertyArray[i].Key, electricalPropertyArray[i].DisplayedValue);
                    // A unit already present under another key is not added again, which makes
                    // units fewer than values and switches Value to a single trailing unit.
                    if (!units.ContainsValue(electricalPropertyArray[i].UnitLabel))
                        if (displayUnit && electricalPropertyArray[i].UnitLabel != "None")
                            units.Add(electricalPropertyArray[i].Key, electricalPropertyArray[i].UnitLabel);
                        else
                            units.Add(electricalPropertyArray[i].Key, "");
                }
            }

        }
        #endregion

        #region Private

        /// <summary>
        /// Ignores changes from properties owned by a mode component in another exploitation mode
        /// than the recorded one.
        /// </summary>
        void Annotation_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ElectricalProperty electricalProperty = sender as ElectricalProperty;

            //Update only for the current exploitation mode
            ExploitationElectricalNetworkComponent eenc = electricalProperty.OwnerObject as ExploitationElectricalNetworkComponent;
            if (eenc != null && eenc.ExploitationModeId != currentExploitationMode)
                return;            

            // Only DisplayedValue changes refresh the text; visibility comes from the converter
            // when set, otherwise from IsApplicable.
            if (e.PropertyName == "DisplayedValue" && electricalProperty != null)
            {
                if (values.ContainsKey(electricalProperty.Key))
                    values[electricalProperty.Key] = electricalProperty.DisplayedValue;
                if (internalValueVisiblilityConverter != null)
                {
                    visibility = internalValueVisiblilityConverter(electricalProperty);
                    if (AnnotationVisibilityChanged != null)
                        AnnotationVisibilityChanged(this, new EventArgs());
                }
                else if (electricalProperty.IsApplicable != visibility)
                {
                    visibility = electricalProperty.IsApplicable;
                    if (AnnotationVisibilityChanged != null)
                        AnnotationVisibilityChanged(this, new EventArgs());
                }                
                if (AnnotationValueChanged != null)
                    AnnotationValueChanged(this, new EventArgs());

            }


        }


        #endregion

        #region Public Methods

        /// <summary>
        /// Swaps the watched properties and always returns true; old keys stay in values, so their
        /// text still shows unless a new property reuses the key.
        /// </summary>
        public bool ReplaceElectricalProperties(ElectricalProperty[] electricalPropertyArray)
        {
            foreach (ElectricalProperty property in electricalProperties)
                property.PropertyChanged -= Annotation_PropertyChanged;

            electricalProperties.Clear();

            if (electricalPropertyArray != null)
            {
                for (int i = 0; i < electricalPropertyArray.Length; i++)
                {
                    ExploitationElectricalNetworkComponent eenc = electricalPropertyArray[i].OwnerObject as ExploitationElectricalNetworkComponent;
                    if (eenc != null)
                    {
                        currentExploitationMode = eenc.ExploitationModeId;
                        exploitationModeLinked = true;
                    }

                    electricalProperties.Add(electricalPropertyArray[i]);
                    values[electricalPropertyArray[i].Key] = electricalPropertyArray[i].DisplayedValue;

                    electricalPropertyArray[i].PropertyChanged += Annotation_PropertyChanged;

                    // With a converter, the last property in the array decides visibility.
                    if (VisiblilityConverter != null)
                        visibility = VisiblilityConverter(electricalPropertyArray[i]);
                }
            }

            return true;
        }
        #endregion

        #region Public properties

        public ValueVisiblilityConverter VisiblilityConverter
        {
            get
            {
                return internalValueVisiblilityConverter;
            }
            set
            {
                internalValueVisiblilityConverter = value;
            }
        }

        public bool Visibility
        {
            get
            {
                return visibility;
            }
            set
            {
                visibility = value;
            }
        }

        public string Label
        {
            get { return label; }
            set { label = value; }
        }

        /// <summary>
        /// Builds the text in dictionary order; with one unit per value each value gets its own
        /// unit, otherwise the first unit found goes once at the end, e.g. "10 / 20 A".
        /// </summary>
        public string Value
        {
            get
            {
                string value = "";
                string unit = "";

                if (values.Count > 0)
                {
                    int count = 0;
                    bool isOpeningGroupementSymbol = true;
                    bool isLineGroupementSymbol = false;

                    foreach (KeyValuePair<string, string> keyVal in values)
                    {
                        if (isOpeningGroupementSymbol && !string.IsNullOrEmpty(value))
                            value += separator;

                        // A group opens before its first value, and the separator goes only
                        // between groups.
                        if (isOpeningGroupementSymbol && groupedByNumber > 0)
                        {
                            isOpeningGroupementSymbol = false;
                            value += groupementStart;
                        }


                        count++;
                        value += keyVal.Value;
                        if (units.Count == values.Count)
                            value = value + " " + units[keyVal.Key];
                        else
                        {
                            if (string.IsNullOrEmpty(unit) && units.ContainsKey(keyVal.Key))
                                unit = units[keyVal.Key];
                        }

                        // Closes the group after every groupedByNumber values; a last partial
                        // group is left without groupementEnd and keeps a trailing
                        // groupementMiddle.
                        if (groupedByNumber > 0 && (count % groupedByNumber == 0))
                            isLineGroupementSymbol = true;

                        if (isLineGroupementSymbol && groupedByNumber > 0)
                        {
                            isLineGroupementSymbol = false;
                            isOpeningGroupementSymbol = true;
                            value += groupementEnd;
                        }

                        if (!isLineGroupementSymbol && !isOpeningGroupementSymbol)
                            value += groupementMiddle;
                    }
                    if (units.Count != values.Count && units.Count > 0)
                        value = value + " " + unit;
                }

                return value;
            }
        }
        public BusinessAnnotationDisplayMode DisplayMode
        {
            get
            {
                return displayMode;
            }
            set
            {
                displayMode = value;
            }
        }

        public ComponentAnnotations Parent
        {
            get { return parent; }
            set { parent = value; }
        }

        public BusinessAnnotationTypes ComponentAnnotationType
        {
            get { return componentAnnotationType; }
        }

        public bool ExploitationModeLinked
        {
            get { return exploitationModeLinked; }
        }

        public Collection<ElectricalProperty> ElectricalProperties
        {
            get { return electricalProperties; }
        }
       #endregion

    }

}
