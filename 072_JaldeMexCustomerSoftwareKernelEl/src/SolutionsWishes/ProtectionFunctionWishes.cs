namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.SolutionsWishes
{
    using System;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Curves;

    /// <summary>
    /// Representation des fonctions d'un disjoncteur comme paramétrage.
    /// </summary>
    [Serializable]
    public class ProtectionFunctionWishes
    {
        #region Champs

        /// <summary>
        /// Backing field pour la propriété ILongThresholdProperty.
        /// </summary>
        private double iLongThresholdProperty;

        /// <summary>
        /// Backing field pour la propriété ILongThresholdPropertyInitialValue.
        /// </summary>
        private ParameterValueEntry iLongThresholdPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété TLongDelayProperty.
        /// </summary>
        private double tLongDelayProperty;

        /// <summary>
        /// Backing field pour la propriété TLongDelayPropertyInitialValue.
        /// </summary>
        private ParameterValueEntry tLongDelayPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété IsInhibitedPropertyThermal.
        /// </summary>
        private bool isInhibitedPropertyThermal;

        /// <summary>
        /// Backing field pour la propriété SelectedModuleIndexPropertyThermal.
        /// </summary>
        private int selectedModuleIndexPropertyThermal;

        /// <summary>
        /// Backing field pour la propriété I2TProperty.
        /// </summary>
        private bool i2TProperty;

        /// <summary>
        /// Backing field pour la propriété I2TPropertyInitialValue.
        /// </summary>
        private bool i2TPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété IShortThresholdProperty.
        /// </summary>
        private double iShortThresholdProperty;

        /// <summary>
        /// Backing field pour la propriété IShortThresholdPropertyInitialValue.
        /// </summary>
        private ParameterValueEntry iShortThresholdPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété TShortDelayProperty.
        /// </summary>
        private double tShortDelayProperty;

        /// <summary>
        /// Backing field pour la propriété TShortDelayPropertyInitialValue.
        /// </summary>
        private ParameterValueEntry tShortDelayPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété IsInhibitedPropertyMagnetic.
        /// </summary>
        private bool isInhibitedPropertyMagnetic;

        /// <summary>
        /// Backing field pour la propriété SelectedModuleIndexPropertyMagnetic.
        /// </summary>
        private int selectedModuleIndexPropertyMagnetic;

        /// <summary>
        /// Backing field pour la propriété IInstantaneousThresholdPropertyInitialValue.
        /// </summary>
        private ParameterValueEntry iInstantaneousThresholdPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété IInstantaneousThresholdProperty.
        /// </summary>
        private double iInstantaneousThresholdProperty;

        /// <summary>
        /// Backing field pour la propriété TInstantaneousDelayProperty.
        /// </summary>
        private double tInstantaneousDelayProperty;

        /// <summary>
        /// Backing field pour la propriété TInstantaneousDelayPropertyInitialValue.
        /// </summary>
        private ParameterValueEntry tInstantaneousDelayPropertyInitialValue;

        /// <summary>
        /// Backing field pour la propriété IsInhibitedPropertyInstant.
        /// </summary>
        private bool isInhibitedPropertyInstant;

        /// <summary>
        /// Backing field pour la propriété SelectedModuleIndexPropertyInstant.
        /// </summary>
        private int selectedModuleIndexPropertyInstant;
        #endregion

        #region Public user interface

        /// <summary>
        /// Gets or sets a value indicating whether IsInhibitedPropertyMagnetic.
        /// </summary>
        public bool IsInhibitedPropertyMagnetic
        {
            // Inhibit flags, module indexes and thresholds are separate fields; inhibiting a
            // function does not clear or reset its threshold or delay values.
            get
            {
                return isInhibitedPropertyMagnetic;
            }

            // Because the class is [Serializable], these private fields are what get stored, so
            // their names and types must stay stable for saved projects to load.
            set
            {
                isInhibitedPropertyMagnetic = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsInhibitedPropertyThermal.
        /// </summary>
        public bool IsInhibitedPropertyThermal
        {
            get
            {
                return isInhibitedPropertyThermal;
            }

            set
            {
                isInhibitedPropertyThermal = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsInhibitedPropertyInstant.
        /// </summary>
        public bool IsInhibitedPropertyInstant
        {
            get
            {
                return isInhibitedPropertyInstant;
            }

            set
            {
                isInhibitedPropertyInstant = value;
            }
        }

        /// <summary>
        /// Gets or sets SelectedModuleIndexPropertyInstant.
        /// </summary>
        public int SelectedModuleIndexPropertyInstant
        {
            get
            {
                return selectedModuleIndexPropertyInstant;
            }

            // Any int is accepted; no bounds check against an available module list, and a new
            // instance starts at index 0.
            set
            {
                selectedModuleIndexPropertyInstant = value;
            }
        }

        /// <summary>
        /// Gets or sets SelectedModuleIndexPropertyMagnetic.
        /// </summary>
        public int SelectedModuleIndexPropertyMagnetic
        {
            get
            {
                return selectedModuleIndexPropertyMagnetic;
            }

            set
            {
                selectedModuleIndexPropertyMagnetic = value;
            }
        }

        /// <summary>
        /// Gets or sets SelectedModuleIndexPropertyThermal.
        /// </summary>
        public int SelectedModuleIndexPropertyThermal
        {
            get
            {
                return selectedModuleIndexPropertyThermal;
            }

            set
            {
                selectedModuleIndexPropertyThermal = value;
            }
        }

        /// <summary>
        /// Gets or sets ILongThresholdProperty.
        /// </summary>
        public double ILongThresholdProperty
        {
            get
            {
                return iLongThresholdProperty;
            }

            // Holds the current value as a double, while ILongThresholdPropertyInitialValue keeps
            // the starting entry separately; setting one never updates the other.
            set
            {
                iLongThresholdProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets ILongThresholdPropertyInitialValue.
        /// </summary>
        public ParameterValueEntry ILongThresholdPropertyInitialValue
        {
            get
            {
                return iLongThresholdPropertyInitialValue;
            }

            // Null until set; the pair current/initial lets a caller compare against the starting
            // value, but nothing here keeps them in step.
            set
            {
                iLongThresholdPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// Gets or sets TLongDelayProperty.
        /// </summary>
        public double TLongDelayProperty
        {
            get
            {
                return tLongDelayProperty;
            }

            // Unchecked double, 0 on a new instance.
            set
            {
                tLongDelayProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets TLongDelayPropertyInitialValue.
        /// </summary>
        public ParameterValueEntry TLongDelayPropertyInitialValue
        {
            get
            {
                return tLongDelayPropertyInitialValue;
            }

            set
            {
                tLongDelayPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// Gets or sets I2TProperty.
        /// </summary>
        public bool I2TProperty
        {
            get
            {
                return i2TProperty;
            }

            // The current and initial I2T flags are distinct fields; changing this never alters
            // I2TPropertyInitialValue.
            set
            {
                i2TProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets I2TPropertyInitialValue.
        /// </summary>
        public bool I2TPropertyInitialValue
        {
            get
            {
                return i2TPropertyInitialValue;
            }

            set
            {
                i2TPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// Gets or sets IShortThresholdProperty.
        /// </summary>
        public double IShortThresholdProperty
        {
            get
            {
                return iShortThresholdProperty;
            }

            // Same current/initial split as the long-time pair: this double is unrelated in code
            // to IShortThresholdPropertyInitialValue.
            set
            {
                iShortThresholdProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets IShortThresholdPropertyInitialValue.
        /// </summary>
        public ParameterValueEntry IShortThresholdPropertyInitialValue
        {
            get
            {
                return iShortThresholdPropertyInitialValue;
            }

            set
            {
                iShortThresholdPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// Gets or sets TShortDelayProperty.
        /// </summary>
        public double TShortDelayProperty
        {
            get
            {
                return tShortDelayProperty;
            }

            set
            {
                tShortDelayProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets TShortDelayPropertyInitialValue.
        /// </summary>
        public ParameterValueEntry TShortDelayPropertyInitialValue
        {
            get
            {
                return tShortDelayPropertyInitialValue;
            }

            // Null until set, like every ParameterValueEntry field here.
            set
            {
                tShortDelayPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// Gets or sets IInstantaneousThresholdPropertyInitialValue.
        /// </summary>
        public ParameterValueEntry IInstantaneousThresholdPropertyInitialValue
        {
            get
            {
                return iInstantaneousThresholdPropertyInitialValue;
            }

            set
            {
                iInstantaneousThresholdPropertyInitialValue = value;
            }
        }

        /// <summary>
        /// Gets or sets IInstantaneousThresholdProperty.
        /// </summary>
        public double IInstantaneousThresholdProperty
        {
            get
            {
                return iInstantaneousThresholdProperty;
            }

            // Stored unchecked; no ordering is enforced between the long, short and instantaneous
            // thresholds.
            set
            {
                iInstantaneousThresholdProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets TInstantaneousDelayProperty.
        /// </summary>
        public double TInstantaneousDelayProperty
        {
            get
            {
                return tInstantaneousDelayProperty;
            }

            set
            {
                tInstantaneousDelayProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets TInstantaneousDelayPropertyInitialValue.
        /// </summary>
        public ParameterValueEntry TInstantaneousDelayPropertyInitialValue
        {
            get
            {
                return tInstantaneousDelayPropertyInitialValue;
            }

            // Null until set; independent of TInstantaneousDelayProperty.
            set
            {
                tInstantaneousDelayPropertyInitialValue = value;
            }
        }
    }
    #endregion
}
