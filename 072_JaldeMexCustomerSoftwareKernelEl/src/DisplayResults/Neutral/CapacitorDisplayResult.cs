/*
 * Builds and exposes the display properties of a capacitor result, each one an electrical property
 * tied to a resource key, this class's type, this instance and a property name. The constructor
 * creates every property, turns on the first group's applicability, and only then calls
 * InitInputMode. Two separate switches decide which properties are applicable.
 * SetAllPropertertiesIsApplicable uses a fixed list made at construction, while
 * DisplayCapacitorSolutionProperties sets a different set of properties together with three
 * manual-choice flags. The exploitation-mode counterpart comes from a capacitor-specific factory
 * override.
 */
using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral
{
    public class CapacitorDisplayResult : DisplayResult
    {
        /// <summary>
        /// Holds six properties: range name, installed reactive power, type, installation type,
        /// gradins and accord. Nature, pollution, final cos phi, the three compensation values and
        /// the designation are left out, so bulk applicability changes never reach them.
        /// </summary>
        private List<ElectricalProperty> _allProperties;

        private StringElectricalProperty _capacitorRangeName;
        private DoubleElectricalProperty _reactivePowerInstalled;
        private StringElectricalProperty _type;
        private StringElectricalProperty _installationType;
        private StringElectricalProperty _gradins;
        private StringElectricalProperty _nature;
        private DoubleElectricalProperty _pollution;
        private DoubleElectricalProperty _finalCosPhi;

        private DoubleElectricalProperty _upstreamReactivePowerToCompensate;
        private DoubleElectricalProperty _downstreamReactivePowerToCompensate;
        private DoubleElectricalProperty _totalReactivePowerToCompensate;
        private DoubleElectricalProperty _accord;
        private StringElectricalProperty _capacitorDesignation;

        /// <summary>
        /// BuildProperties runs before InitInputMode, so every property field is already set when
        /// input mode is initialised.
        /// </summary>
        public CapacitorDisplayResult()
        {
            BuildProperties();
            InitInputMode();
        }

        private void BuildProperties()
        {
            // One resources instance serves every property below, so all their resource keys are
            // looked up in the same resource set.
            AbstractAssemblyResources resources = DisplayResultResources.Instance;
            _capacitorRangeName = new StringElectricalProperty(
                resources,
                "ES.DPS.Capacitor.CapacitorRangeName",
                GetType(),
                this,
                "CapacitorRangeName");
            _reactivePowerInstalled = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.ReactivePowerInstalled",
                GetType(),
                this,
                "ReactivePowerInstalled");
            _type = new StringElectricalProperty(
                resources,
                "ES.DPS.Capacitor.Type",
                GetType(),
                this,
                "Type");
            _installationType = new StringElectricalProperty(
                resources,
                "ES.DPS.Capacitor.InstallationType",
                GetType(),
                this,
                "InstallationType");
            _gradins = new StringElectricalProperty(
                resources,
                "ES.DPS.Capacitor.Gradins",
                GetType(),
                this,
                "Gradins");
            _nature = new StringElectricalProperty(
                resources,
                "ES.DPS.Capacitor.Nature",
                GetType(),
                this,
                "Nature");
            _pollution = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.Pollution",
                GetType(),
                this,
                "Pollution");
            _finalCosPhi = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.FinalCosPhi",
                GetType(),
                this,
                "FinalCosPhi");

            _upstreamReactivePowerToCompensate = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.UpstreamReactivePowerToCompensate",
                GetType(),
                this,
                "UpstreamReactivePowerToCompensate");
            _downstreamReactivePowerToCompensate = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.DownstreamReactivePowerToCompensate",
                GetType(),
                this,
                "DownstreamReactivePowerToCompensate");
            _totalReactivePowerToCompensate = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.TotalReactivePowerToCompensate",
                GetType(),
                this,
                "TotalReactivePowerToCompensate");
            _accord = new DoubleElectricalProperty(
                resources,
                "ES.DPS.Capacitor.Accord",
                GetType(),
                this,
                "Accord");

            _capacitorDesignation = new StringElectricalProperty(
                resources,
                "ES.DPS.Capacitor.CapacitorDesingnationName",
                GetType(),
                this,
                "CapacitorDesignation");

            // The base flag is set once here, during construction, and nothing else in this class
            // changes it.
            IsManualOrAlternateChoiceManaged = true;

            // The list stores the property objects that exist at this moment. If a public setter
            // later replaces a field, the list still holds the earlier object.
            _allProperties = new List<ElectricalProperty>
                             {
                                 _capacitorRangeName,
                                 _reactivePowerInstalled,
                                 _type,
                                 _installationType,
                                 _gradins,
                                 _accord
                             };

            // Only the six listed properties start as applicable. The rest keep whatever
            // IsApplicable value their own construction gives them.
            SetAllPropertertiesIsApplicable(true);
        }

        /// <summary>
        /// Sets IsApplicable to the given value on each entry of _allProperties in turn. It works
        /// on the objects captured at construction, not on the current fields, so a property
        /// swapped in through a setter is not affected.
        /// </summary>
        public void SetAllPropertertiesIsApplicable(bool isApplicable)
        {
            foreach (ElectricalProperty property in _allProperties)
            {
                property.IsApplicable = isApplicable;
            }
        }

        /// <summary>
        /// Each setter only replaces the backing field. It does not update _allProperties and does
        /// not change the new object's IsApplicable.
        /// </summary>
        public StringElectricalProperty CapacitorRangeName
        {
            get { return _capacitorRangeName; }
            set { _capacitorRangeName = value; }
        }

        public StringElectricalProperty CapacitorDesignation
        {
            get { return _capacitorDesignation; }
            set { _capacitorDesignation = value; }
        }

        public DoubleElectricalProperty ReactivePowerInstalled
        {
            get { return _reactivePowerInstalled; }
            set { _reactivePowerInstalled = value; }
        }

        public StringElectricalProperty Type
        {
            get { return _type; }
            set { _type = value; }
        }

        public StringElectricalProperty InstallationType
        {
            get { return _installationType; }
            set { _installationType = value; }
        }

        public StringElectricalProperty Gradins
        {
            get { return _gradins; }
            set { _gradins = value; }
        }

        public DoubleElectricalProperty Accord
        {
            get { return _accord; }
            set { _accord = value; }
        }

        public StringElectricalProperty Nature
        {
            get { return _nature; }
            set { _nature = value; }
        }

        public DoubleElectricalProperty Pollution
        {
            get { return _pollution; }
            set { _pollution = value; }
        }
        public DoubleElectricalProperty FinalCosPhi
        {
            get { return _finalCosPhi; }
            set { _finalCosPhi = value; }
        }

        public DoubleElectricalProperty UpstreamReactivePowerToCompensate
        {
            get { return _upstreamReactivePowerToCompensate; }
            set { _upstreamReactivePowerToCompensate = value; }
        }

        public DoubleElectricalProperty DownstreamReactivePowerToCompensate
        {
            get { return _downstreamReactivePowerToCompensate; }
            set { _downstreamReactivePowerToCompensate = value; }
        }

        public DoubleElectricalProperty TotalReactivePowerToCompensate
        {
            get { return _totalReactivePowerToCompensate; }
            set { _totalReactivePowerToCompensate = value; }
        }

        /// <summary>
        /// Supplies the capacitor variant whenever the base class asks for an exploitation-mode
        /// display result.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeCapacitorDisplayResult();
        }

        /// <summary>
        /// Reads the current fields through the public getters, unlike
        /// SetAllPropertertiesIsApplicable. It applies the flag to seven properties: range name,
        /// type, installation type, nature, gradins, final cos phi and designation. Installed
        /// reactive power, accord, pollution and the three compensation values keep their state.
        /// For example, show = false hides those seven properties and clears all three choice
        /// flags.
        /// </summary>
        public void DisplayCapacitorSolutionProperties(bool show)
        {
            CapacitorRangeName.IsApplicable = show;
            Type.IsApplicable = show;
            InstallationType.IsApplicable = show;
            Nature.IsApplicable = show;
            Gradins.IsApplicable = show;
            FinalCosPhi.IsApplicable = show;

            // The three base flags always receive the same value. A call with true therefore
            // enables manual choice, marks the current solution as OK and selects manual choice in
            // one step, and a call with false clears all three together.
            IsManualChoiceEnabled = show;
            IsCurrentSolutionOk = show;
            IsManualChoice = show;
            // The designation is set last, after the flags, but it takes the same value as the
            // other six properties.
            CapacitorDesignation.IsApplicable = show;
        }
    }
}
