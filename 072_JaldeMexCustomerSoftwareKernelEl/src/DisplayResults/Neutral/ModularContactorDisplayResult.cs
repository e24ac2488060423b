using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    /// <summary>
    /// Display result for a modular contactor; like the thermal relay result, its properties are switched applicable together.
    /// </summary>
    [Serializable]
    public class ModularContactorDisplayResult : DisplayResult
    {
        private List<ElectricalProperty> allProperties;
        private StringElectricalProperty modularContactorDesignationProperty;
        private DoubleElectricalProperty modularContactorRatingProperty;
        private StringElectricalProperty modularContactorInterruptedPolesProperty;
        private StringElectricalProperty modularContactorDetectedPolesProperty;

        public ModularContactorDisplayResult()
        {
            this.BuildProperties();
            this.InitInputMode();
        }

        private void BuildProperties()
        {
            DisplayResultResources resources = DisplayResultResources.Instance;
            this.modularContactorDesignationProperty = new StringElectricalProperty(resources, "ES.DPS.MC.ModularContactorDesignation", this.GetType(), this, "ModularContactorDesignation");
            this.modularContactorRatingProperty = new DoubleElectricalProperty(resources, "ES.DPS.MC.ModularContactorRating", this.GetType(), this, "ModularContactorRating");
            this.modularContactorInterruptedPolesProperty = new StringElectricalProperty(resources, "ES.DPS.MC.ModularContactorInterruptedPoles", this.GetType(), this, "ModularContactorInterruptedPoles");
            this.modularContactorDetectedPolesProperty = new StringElectricalProperty(resources, "ES.DPS.MC.ModularContactorDetectedPoles", this.GetType(), this, "ModularContactorDetectedPoles");

            this.allProperties = new List<ElectricalProperty>()
            {
                this.modularContactorDesignationProperty,
                this.modularContactorRatingProperty,
                this.modularContactorInterruptedPolesProperty,
                this.modularContactorDetectedPolesProperty
            };
        }

        /// <summary>
        /// Switches applicability on all the properties at once.
        /// </summary>
        public void SetAllPropertertiesIsApplicable(bool isApplicable)
        {
            foreach (ElectricalProperty property in this.allProperties)
            {
                property.IsApplicable = isApplicable;
            }
        }

        public StringElectricalProperty ModularContactorDesignation
        {
            get { return this.modularContactorDesignationProperty; }
        }

        public DoubleElectricalProperty ModularContactorRating
        {
            get { return this.modularContactorRatingProperty; }
        }

        public StringElectricalProperty ModularContactorInterruptedPoles
        {
            get { return this.modularContactorInterruptedPolesProperty; }
        }

        public StringElectricalProperty ModularContactorDetectedPoles
        {
            get { return this.modularContactorDetectedPolesProperty; }
        }

        public double LAMPPower { get; set; }

        public double MinLampCount { get; set; }

        public double MaxLampCount { get; set; }

        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return null;
        }
    }
}
