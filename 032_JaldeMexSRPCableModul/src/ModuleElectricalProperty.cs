using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System.Collections.ObjectModel;

namespace JaldeMex.SRP.CableModul
{
    /// <summary>
    /// An electrical property of the module is composed of a key, its name, its current representation
    /// Available data of the property are :
    /// - key of the property
    /// - name of the property
    /// - comment of the property
    /// - boolean if applicable
    /// - boolean if changed
    /// - displayed value
    /// </summary>
    public class ModuleElectricalProperty : IModuleElectricalProperty
    {
        /// <summary>
        /// Creates a new instance of the module electrical properties.
        /// </summary>
        /// <param name="electricalProperty">Electrical property</param>
        public ModuleElectricalProperty(ElectricalProperty electricalProperty)
        {
            // Initialization of all the properties
            this.Key = electricalProperty.Key;
            // The displayed value is copied once here; later changes to the engine property are
            // not reflected in this wrapper.
            this.CurrentDisplayedValue = electricalProperty.DisplayedValue;
            // A freshly built wrapper never counts as changed, whichever constructor is used.
            this.Changed = false;
            this.PropertyName = electricalProperty.ShortLabel;
            // The comment records the engine input mode and applicability, for example "InMo=...
            // IsAp=True".
            this.PropertyComment = "InMo=" + electricalProperty.InputMode;
            this.PropertyComment += " IsAp=" + electricalProperty.IsApplicable;

            // Applicability is copied from the engine property; the key-based constructor leaves
            // it false and the comment null.
            this.IsApplicable = electricalProperty.IsApplicable;
        }

        /// <summary>
        /// Creates a new instance of the module electrical property.
        /// </summary>
        /// <param name="key">Unique key</param>
        /// <param name="currentDisplayedValue">Current displayed value</param>
        /// <param name="propertyName">Property name</param>
        public ModuleElectricalProperty(string key, string currentDisplayedValue, string propertyName)
        {
            // Initialization of all the properties
            this.Key = key;
            // No unit check is made here, so callers must pass a value that already carries its
            // unit when it has one.
            this.CurrentDisplayedValue = currentDisplayedValue;
            this.Changed = false;
            this.PropertyName = propertyName;
        }

        #region IModuleElectricalProperty Members

        /// <summary>
        /// Gets the unique Key to address electrical properties.
        /// Keys are given using specific functions in each electrical property.
        /// </summary>
        public string Key { get; internal set; }

        /// <summary>
        /// Gets the property name.
        /// </summary>
        public string PropertyName { private set; get; }

        /// <summary>
        /// Gets the comment depending on the selected convention.
        /// </summary>
        public string PropertyComment { private set; get; }

        /// <summary>
        /// Gets / Sets the property current value, expressed as a string.
        /// The unit is mandatory in a DisplayedValue which has a unit.
        /// Examples:
        /// "15 kVA" , "526 A"
        /// </summary>
        public string CurrentDisplayedValue { get; set; }

        /// <summary>
        /// Gets / Sets a flag of Applicability.
        /// Whether the property is displayed, in an enabled way, in a Property grid.
        /// </summary>
        public bool IsApplicable { get; set; }

        /// <summary>
        /// Gets a flag indicating whether the CurrentDisplayed value has been changed recently.
        /// </summary>
        public bool Changed { get; internal set; }

        #endregion
    }

    /// <summary>
    /// An electrical property of the module which comes from a collection of string properties.
    /// </summary>
    public class ModuleElectricalCollectionProperty : ModuleElectricalProperty, IModuleElectricalCollectionProperty
    {
        /// <summary>
        /// Gets the values of all the elements of the collection
        /// </summary>
        public Collection<string> DisplayedValues { get; private set; }

        /// <summary>
        /// Creates a new instance of a collection electrical property.
        /// </summary>
        /// <param name="electricalProperty">Electrical property collection</param>
        public ModuleElectricalCollectionProperty(ElectricalProperty electricalProperty)
            : base(electricalProperty)
        {
            // Fill in the allowed values
            this.DisplayedValues = new Collection<string>(electricalProperty.AllowedDisplayedValues.ToList());
        }

        /// <summary>
        /// Creates a new instance of a collection electrical property (typically used during serialization).
        /// </summary>
        /// <param name="key">Unique key</param>
        /// <param name="currentDisplayedValue">Current displayed value</param>
        /// <param name="propertyName">Property name</param>
        /// <param name="displayedValues">Allowed displayed values</param>
        public ModuleElectricalCollectionProperty(string key,
                                                  string currentDisplayedValue,
                                                  string propertyName,
                                                  Collection<string> displayedValues)
            : base(key, currentDisplayedValue, propertyName)
        {
            // The allowed values are copied into a new collection, so later edits to the caller's
            // collection do not affect this property.
            this.DisplayedValues = new Collection<string>(displayedValues.ToList());
        }
    }

    /// <summary>
    /// Represents a factory of module electrical properties
    /// </summary>
    public static class ModuleElectricalPropertyCreator
    {
        /// <summary>
        /// Creates a Module electrical property, using the electrical property given as a parameter
        /// </summary>
        public static IModuleElectricalProperty CreateModuleElectricalProperty(ElectricalProperty electricalProperty)
        {
            // Keeps the engine key unchanged; use the other overload to store the property under a
            // different key.
            return CreateModuleElectricalProperty(electricalProperty, electricalProperty.Key);
        }

        /// <summary>
        /// Creates a Module electrical property, using the electrical property given as a parameter
        /// Allows to override the original key
        /// </summary>
        public static IModuleElectricalProperty CreateModuleElectricalProperty(ElectricalProperty electricalProperty, string overridenKey)
        {
            // Collection electrical property
            if ((electricalProperty is StringCollectionElectricalProperty) || (electricalProperty is IntegerCollectionElectricalProperty) || (electricalProperty is DoubleCollectionElectricalProperty))
            {
                // The key is set after construction, so the overridden key replaces the engine key
                // copied by the base constructor.
                return new ModuleElectricalCollectionProperty(electricalProperty) { Key = overridenKey };
            }
            // Hashtable (situation which fits in our case ...)
            else if ((electricalProperty is StringHashtableElectricalProperty) && (electricalProperty.Key == "EC.CBL.ATT.PEConductorType"))
            {
                // Among hashtable properties, only the PE conductor type is exposed with a choice
                // list; every other hashtable property falls through to a plain property.
                return new ModuleElectricalCollectionProperty(electricalProperty) { Key = overridenKey };
            }

            // Default and normal case
            return new ModuleElectricalProperty(electricalProperty) { Key = overridenKey };
        }

        /// <summary>
        /// Builds the neutral/phase ratio choice with a fixed list of four enum names; the current
        /// value is stored as the enum name.
        /// </summary>
        public static IModuleElectricalProperty CreateModuleElectricalProperty(string key, NeutralPhaseRatioEnum neutralPhaseRatio)
        {
            // The allowed list is written out by hand, so a new NeutralPhaseRatioEnum member is
            // not offered until it is added here.
            ModuleElectricalCollectionProperty moduleElectricalProperty
                = new ModuleElectricalCollectionProperty(key,
                                                         neutralPhaseRatio.ToString(),
                                                         "neutralPhaseRatio",
                                                         new Collection<string> { NeutralPhaseRatioEnum.EqualToPhaseConductorCSA.ToString(),
                                                                                  NeutralPhaseRatioEnum.ZeroPointFive.ToString(),
                                                                                  NeutralPhaseRatioEnum.NoNeutral.ToString(),
                                                                                  NeutralPhaseRatioEnum.OneOnStep.ToString()});


            return moduleElectricalProperty;
        }

        /// <summary>
        /// Wraps a caller-supplied list of choices; the default value is not checked against that
        /// list.
        /// </summary>
        public static IModuleElectricalProperty CreateModuleElectricalProperty(string key, string defaultValue, string label, List<string> strings)
        {
            ModuleElectricalCollectionProperty moduleElectricalProperty
                = new ModuleElectricalCollectionProperty(key,
                                                         defaultValue,
                                                         label,
                                                         new Collection<string>(strings));

            return moduleElectricalProperty;
        }

        /// <summary>
        /// The current value and the choices use enum names such as "kW", so LoadDetailEnum member
        /// names must stay stable.
        /// </summary>
        public static IModuleElectricalProperty CreateModuleElectricalProperty(string key, LoadDetailEnum loadDetailEnum)
        {
            ModuleElectricalCollectionProperty moduleElectricalProperty
                = new ModuleElectricalCollectionProperty(key,
                                                         loadDetailEnum.ToString(),
                                                         "Load detail",
                                                         new Collection<string> { LoadDetailEnum.kW.ToString(),
                                                                                  LoadDetailEnum.kVA.ToString(),
                                                                                  LoadDetailEnum.A.ToString()});


            return moduleElectricalProperty;
        }

        /// <summary>
        /// Uses the key as the property name as well, and offers no list of allowed values.
        /// </summary>
        internal static IModuleElectricalProperty CreateModuleElectricalProperty(string key, string value)
        {
            return new ModuleElectricalProperty(key, value, key);
        }
    }
}
