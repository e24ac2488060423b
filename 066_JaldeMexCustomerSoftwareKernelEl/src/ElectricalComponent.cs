/*
 * Defines an abstract, serializable base for electrical components. It owns a fixed set of
 * electrical properties (earthing arrangement, polarity, rated voltage, current and powers,
 * harmonic ratio, ambient temperature, impedance parts, coherence mode, count and a change choice)
 * and keeps their events wired to the component. The constructor builds every property, links
 * Thdi3 to Polarity and hooks the coherence-mode ValueChanging handler. A coherence-mode change
 * then flows through UpdateCoherenceMode, which strips and re-creates property subscriptions
 * before calling the derived SetCoherenceMode. Once subscribed, property ValueChanged events are
 * reported as the single Changed event. Protected helpers derive current, power factor and powers
 * from the parsed polarity, and OnDeserialization rebuilds the event wiring that serialization
 * drops.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using System.Diagnostics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// This class is intended to be an ElectricalComponent class for all electrical component. 
    /// It contains the following aspect:
    /// --> Typical electrical attribute (In, Icu, Ics ...) that are supported by CalculatorEngine & Dataprovider
    /// --> Management Polarity & CoherenceMode based on setting pattern.
    /// 
    /// This class is NOT supposed to contain:
    /// --> Non typical property (Like LTM ...)
    /// --> Business logic that have to be run in a specific Worflow (e.g Port Connection)
    /// </summary>
    [Serializable]
    public abstract class ElectricalComponent : IIdentifiable, IHasElectricalProperty, IDeserializationCallback, INotifyPropertyChanged
    {
        #region Coherence management of component attribute

        /// <summary>
        /// Force any type that inherits from electricalcomponent
        /// to specify what to do in case of changeling the coherence mode
        /// </summary>
        /// <param name="coherenceMode"></param>
        protected abstract void SetCoherenceMode(string coherenceMode);

        /// <summary>
        /// Raised when a component property is modified.
        /// It can be equipment property or its related protection device's properties.
        /// Equipment type can have specific logic implemented. e.g, <see cref="AbstractSwitchComponent"/>.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler Changed;

        /// <summary>
        /// Backing field shared by CoherenceModeProperty and CoherenceMode. The constructor,
        /// OnDeserialization and the subscribe methods all dereference it, so it is expected to be
        /// non-null once BuildProperties has run.
        /// </summary>
        protected StringCollectionElectricalProperty coherenceModeProperty;

        /// <summary>
        /// Acces the Coherence mode electrical property.
        /// If you just want to get the value of coheranceMode,
        /// Use <see cref="CoherenceMode"/> instead.
        /// </summary>
        protected StringCollectionElectricalProperty CoherenceModeProperty
        {
            get
            {
                return coherenceModeProperty;
            }
            set
            {
                coherenceModeProperty = value;
            }
        }

        /// <summary>
        /// Backing field for ImpedanceNeeded. Nothing in this class writes it; derived types set it
        /// through the protected setter.
        /// </summary>
        private bool hasImpedanceNeeded;

        /// <summary>
        /// Determine if the Impedance Z value is needed to be computed.
        /// Default value : true;
        /// </summary>
        public bool ImpedanceNeeded
        {
            get { return hasImpedanceNeeded; }
            protected set { hasImpedanceNeeded = value; }
        }

        /// <summary>
        /// Always true, an electrical component owns electrical properties.
        /// </summary>
        public bool HasElectricalProperty
        {
            get { return true; }
        }

        /// <summary>
        /// Determine if the coherence  has been done when starting computing. 
        /// All the calculator should do it in their compute like this :
        ///  SetCoherenceMode(); 
        /// </summary>
        [NonSerialized]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;

        /// <summary>
        /// Public wrapper around the non-serialized flag. After deserialization it reads false, the
        /// field default, until a caller sets it again.
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get { return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck; }
            set { isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value; }
        }

        #region not serialized

        /// <summary>
        /// List of autoListConnection avaible
        /// </summary>
        private List<PhaseConnectionEnumeration> _autoPhaseList;
        /// <summary>
        /// Plain get and set with no copy, so callers share the same list instance.
        /// </summary>
        public List<PhaseConnectionEnumeration> AutoPhaseList
        {
            get
            {
                return _autoPhaseList;
            }
            set
            {
                _autoPhaseList = value;
            }
        }

        #endregion not serialized

        #endregion Coherence management of component attribute

        #region Methods protection informations

        /// <summary>
        /// The Conditional attribute removes calls from non-DEBUG builds. In DEBUG it looks the
        /// name up among the component's properties via TypeDescriptor and discards the result.
        /// </summary>
        [Conditional("DEBUG"), DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            PropertyDescriptor property = TypeDescriptor.GetProperties(this)[propertyName];
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged with the given name only when at least one handler is attached.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Remove every subscriber of the component and of its electrical properties.
        /// </summary>
        public virtual void CleanAllEvents()
        {
            // Nulling both events drops all outside subscribers, and the helper then handles the
            // electrical properties. Nothing here re-subscribes, so whatever the helper removes
            // stays removed until SubscribeToElectricalPropertyValueChangedEvent runs again, for
            // example through UpdateAfterComponentTypeSwitch or OnDeserialization.
            Changed = null;
            PropertyChanged = null;
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        #endregion Methods

        #region ElectricalPorperty Sync mechanisme

        /// <summary>
        /// Disable or enable sync mechanisme between our ElectricalProperties
        /// </summary>
        private bool isCoheranceModeEnabled;

        #endregion ElectricalPorperty Sync mechanisme

        /// <summary>
        /// Default contructor for
        /// </summary>
        protected ElectricalComponent()
        {
            // Each new component gets a fresh identity; the Id setter can overwrite it later.
            componentId = Guid.NewGuid();

            // Enable by Default, The value must be checked during the caclulation process
            isCoheranceModeEnabled = true;

            // When true, Need to pass every ElectricalProperty in CoherenceCheck (Because 'OnChanged' ...)
            // When false, do nothing
            isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = false;

            // Create all ElectricalProperties
            BuildProperties();
            // Order matters here. BuildProperties must run first because AddLinkedProperties links
            // Thdi3 to Polarity, and the hook below dereferences coherenceModeProperty.
            // ValueChanged handlers for the other properties are not attached here; they are
            // attached later by SubscribeToElectricalPropertyValueChangedEvent.
            AddLinkedProperties();

            // At construction only the coherence mode is watched, so changing it reaches
            // UpdateCoherenceMode and the derived SetCoherenceMode.
            this.coherenceModeProperty.ValueChanging += CoherenceModeProperty_ValueChanging;

        }

        #region Properties

        #region Solvers

        /// <summary>
        /// Non-serialized, so after deserialization this is null and the getter builds a new
        /// property on first access.
        /// </summary>
        [NonSerialized]
        BooleanElectricalProperty solutionNeedToBeComputed;

        /// <summary>
        /// Determine if solution needs to be computed, not serialized
        /// </summary>
        public BooleanElectricalProperty SolutionNeedToBeComputed
        {
            get
            {
                if (solutionNeedToBeComputed == null)
                {
                    // GetType() registers the property against the runtime, derived type, as
                    // BuildProperties does for every other property.
                    solutionNeedToBeComputed = new BooleanElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.SolutionNeedToBeComputed", GetType(), this, "SolutionNeedToBeComputed");
                }
                return solutionNeedToBeComputed;
            }
        }

        #endregion Solvers

        /// <summary>
        /// Backing fields for the public electrical properties below. BuildProperties creates them,
        /// and the protected setters let only derived types replace them.
        /// </summary>
        private StringCollectionElectricalProperty systemEarthingArrangementProperty;
        private StringCollectionElectricalProperty polarityProperty;
        private VoltageElectricalProperty vrProperty;
        private DoubleElectricalProperty irProperty;
        private DoubleElectricalProperty cosPhiRatedProperty;
        private DoubleElectricalProperty srProperty;
        private DoubleElectricalProperty prProperty;
        private DoubleElectricalProperty qrProperty;
        private DoubleElectricalProperty thdi3Property;
        private DoubleCollectionElectricalProperty ambientTemperatureAirProperty;
        private DoubleElectricalProperty z1Property;
        private DoubleElectricalProperty r1Property;
        private DoubleElectricalProperty x1Property;
        private DoubleElectricalProperty r1DividedByX1Property;

        [PastedProperty(NeedToBeCopiedAfterConnection = false, CopiedInSwitchComponent = true)]
        public StringCollectionElectricalProperty SystemEarthingArrangement
        {
            get { return systemEarthingArrangementProperty; }
            protected set { systemEarthingArrangementProperty = value; }
        }

        [PastedProperty(CopiedInSwitchComponent = true)]
        public StringCollectionElectricalProperty Polarity
        {
            get { return polarityProperty; }
            protected set { polarityProperty = value; }
        }

        [PastedProperty()]
        public VoltageElectricalProperty Vr
        {
            get { return vrProperty; }
            protected set { vrProperty = value; }
        }

        [PastedProperty()]
        public DoubleElectricalProperty Ir
        {
            get { return irProperty; }
            protected set { irProperty = value; }
        }

        /// <summary>
        /// CosPhiRated and CoherenceMode are the only properties here that set PastedPropertyOrder,
        /// both to 10.
        /// </summary>
        [PastedProperty(PastedPropertyOrder = 10)]
        public DoubleElectricalProperty CosPhiRated
        {
            get { return cosPhiRatedProperty; }
            protected set { cosPhiRatedProperty = value; }
        }

        [PastedProperty()]
        public DoubleElectricalProperty Sr
        {
            get { return srProperty; }
            protected set { srProperty = value; }
        }

        [PastedProperty()]
        public DoubleElectricalProperty Pr
        {
            get { return prProperty; }
            protected set { prProperty = value; }
        }

        /// <summary>
        /// Qr, Z1, R1 and X1 carry no PastedProperty attribute, unlike the neighbouring rated
        /// values.
        /// </summary>
        public DoubleElectricalProperty Qr
        {
            get { return qrProperty; }
            protected set { qrProperty = value; }
        }

        [PastedProperty()]
        public DoubleElectricalProperty Thdi3
        {
            get { return thdi3Property; }
            protected set { thdi3Property = value; }
        }

        [PastedProperty()]
        public DoubleCollectionElectricalProperty AmbientTemperatureAir
        {
            get { return ambientTemperatureAirProperty; }
            protected set { ambientTemperatureAirProperty = value; }
        }

        public DoubleElectricalProperty Z1
        {
            get { return z1Property; }
            protected set { z1Property = value; }
        }

        public DoubleElectricalProperty R1
        {
            get { return r1Property; }
            protected set { r1Property = value; }
        }

        public DoubleElectricalProperty X1
        {
            get { return x1Property; }
            protected set { x1Property = value; }
        }

        [PastedProperty()]
        public DoubleElectricalProperty R1DividedByX1
        {
            get { return r1DividedByX1Property; }
            protected set { r1DividedByX1Property = value; }
        }

        /// <summary>
        /// Uses the same backing field as CoherenceModeProperty. The protected setter only swaps
        /// the object; it does not move the ValueChanging subscription onto the new instance.
        /// </summary>
        [PastedProperty(PastedPropertyOrder = 10)]
        public StringCollectionElectricalProperty CoherenceMode
        {
            get { return coherenceModeProperty; }
            protected set { coherenceModeProperty = value; }
        }

        /// <summary>
        /// Private backing storage of the ThreePhaseElectricalPowerDemand property.
        /// </summary>
        private ThreePhasesElectricalPower _threePhaseElectricalPowerDemandProperty;

        /// <summary>
        /// Property to read and write the ThreePhaseElectricalPowerDemand property.
        /// </summary>
        public ThreePhasesElectricalPower ThreePhaseElectricalPowerDemand
        {
            get { return _threePhaseElectricalPowerDemandProperty; }
            // Assigns only when the new value differs by the type's != operator. No event is
            // raised either way, so Changed and PropertyChanged do not fire for this property.
            set
            {
                if (_threePhaseElectricalPowerDemandProperty != value)
                {
                    _threePhaseElectricalPowerDemandProperty = value;
                }
            }
        }

        /// <summary>
        /// Electrical property that represent the "... number of off identical components ..."
        /// </summary>
        private IntegerElectricalProperty _componentCountProperty;

        /// <summary>
        /// Electrical property that represent the "... number of off identical components ..."
        /// </summary>
        public IntegerElectricalProperty ComponentCount
        {
            // Unlike most properties here the setter is public; BuildProperties uses it to store
            // the instance it creates.
            get { return _componentCountProperty; }
            set { _componentCountProperty = value; }
        }

        /// <summary>
        /// Stocks identification informations.
        /// </summary>
        private Guid componentId;

        /// <summary>
        /// Convert Polarity (string) to Polarity Enumeration
        /// </summary>
        public PolarityEnumeration PolarityAsEnum
        {
            get
            {
                // Enum.Parse is case-sensitive and throws if Polarity.Value is null or names no
                // PolarityEnumeration member.
                return (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            }
        }

        public SystemEarthingArrangementEnumeration SystemEarthingArrangementAsEnum
        {
            get
            {
                // Throws like PolarityAsEnum when the earthing arrangement string is null or
                // matches no member.
                return (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.SystemEarthingArrangement.Value);
            }
        }

        /// <summary>
        /// Convert Polarity default value (string) to Polarity default Enumeration value.
        /// </summary>
        public PolarityEnumeration DefaultPolarityAsEnum
        {
            get
            {
                // Parses the default rather than the current value, so the result can differ from
                // PolarityAsEnum once Polarity has been changed.
                return (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), Polarity.DefaultValue);
            }
        }

        public SystemEarthingArrangementEnumeration ReadSeaAsEnum()
        {
            // Performs the same parse as SystemEarthingArrangementAsEnum but reads the backing
            // field instead of the property.
            return (SystemEarthingArrangementEnumeration)Enum.Parse(typeof(SystemEarthingArrangementEnumeration), this.systemEarthingArrangementProperty.Value); ;
        }

        /// <summary>
        /// Wiring system
        /// </summary>
        private StringCollectionElectricalProperty _componentChangeChoice;

        /// <summary>
        /// Wiring system
        /// </summary>
        [PastedProperty()]
        public StringCollectionElectricalProperty ComponentChangeChoice
        {
            // CoherenceModeProperty_ValueChanging reads this value: when it holds the Swap choice,
            // coherence-mode changes are not reapplied.
            get { return _componentChangeChoice; }
            set { _componentChangeChoice = value; }
        }

        #endregion Properties

        #region Methods

        private void BuildProperties()
        {
            #region New Property

            // Every property is built the same way: shared resources, a resource key, the runtime
            // type, this component as owner, and the public property name.
            systemEarthingArrangementProperty = new StringCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.SystemEarthingArrangement", GetType(), this, "SystemEarthingArrangement");

            polarityProperty = new StringCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Polarity", GetType(), this, "Polarity");

            vrProperty = new VoltageElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Vr", GetType(), this, "Vr");

            irProperty = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Ir", GetType(), this, "Ir");

            cosPhiRatedProperty = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.CosPhiRated", GetType(), this, "CosPhiRated");

            srProperty = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Sr", GetType(), this, "Sr");

            prProperty = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Pr", GetType(), this, "Pr");

            qrProperty = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Qr", GetType(), this, "Qr");

            thdi3Property = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.THDi3", GetType(), this, "Thdi3");

            ambientTemperatureAirProperty = new DoubleCollectionElectricalProperty(ElectricalEquipmentResources.Instance,
                                                                                    "EC.CMP.ATT.AmbientTemperatureAir", GetType(), this, "AmbientTemperatureAir");

            #region not a pasted property

            z1Property = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Z1", GetType(), this, "Z1");

            r1Property = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.R1", GetType(), this, "R1");

            x1Property = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.X1", GetType(), this, "X1");

            r1DividedByX1Property = new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.R1DividedByX1", GetType(), this, "R1DividedByX1");

            // The coherence-mode property must exist before the constructor hooks its
            // ValueChanging event.
            coherenceModeProperty = new StringCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.CoherenceMode", GetType(), this, "CoherenceMode");

            this.ComponentCount = new IntegerElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.ComponentCount", GetType(), this, "ComponentCount");

            // Kept as a separate step so ModifyForKernelProjectDevVersion0X2Compatibity can
            // rebuild this one property on its own.
            BuildComponentChangeChoiceProperty();

            #endregion not a pasted property

            #endregion New Property
        }

        private void BuildComponentChangeChoiceProperty()
        {
            // must not be serialized !
            _componentChangeChoice = new StringCollectionElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.ComponentChangeChoice", GetType(), this, "ComponentChangeChoice");
            // Every new instance starts not applicable, whatever the previous instance held.
            this.ComponentChangeChoice.IsApplicable = false;
        }

        /// <summary>
        /// No new changes to do when opening 0_1 kernel project file with 0_2 format version.
        /// 0_2 is only about ElectricalProperty.
        /// That is why do not need to remote kernel 0_1 URI.
        /// </summary>
        public virtual void ModifyForKernelProjectDevVersion0X2Compatibity()
        {
            // Replaces ComponentChangeChoice with a fresh, non-applicable instance, discarding the
            // previous value and any handlers on the old object. Overrides can add further steps.
            this.BuildComponentChangeChoiceProperty();
        }

        /// <summary>
        /// Reapplies the stored coherence mode, then rewires handlers. UpdateCoherenceMode already
        /// ends by subscribing, and the second subscribe does not add duplicates because it
        /// unsubscribes first.
        /// </summary>
        public void UpdateAfterComponentTypeSwitch()
        {
            UpdateCoherenceMode(this.coherenceModeProperty.Value);
            SubscribeToElectricalPropertyValueChangedEvent();
        }

        /// <summary>
        /// Unsubscribing first means a repeat call does not stack a second copy of a handler that
        /// is already attached once. The method is virtual so derived types can extend the wiring.
        /// </summary>
        internal virtual void SubscribeToElectricalPropertyValueChangedEvent()
        {
            UnubscribeToElectricalPropertyValueChangedEvent();

            foreach (ElectricalProperty ep in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                ep.ValueChanged += ElectricalProperty_ValueChanged;
            }
            this.coherenceModeProperty.ValueChanging += CoherenceModeProperty_ValueChanging;
        }

        /// <summary>
        /// Mirrors the subscribe method. Each -= removes one matching delegate and does nothing
        /// where none is attached.
        /// </summary>
        internal void UnubscribeToElectricalPropertyValueChangedEvent()
        {
            foreach (ElectricalProperty ep in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                ep.ValueChanged -= ElectricalProperty_ValueChanged;
            }
            
            this.coherenceModeProperty.ValueChanging -= CoherenceModeProperty_ValueChanging;
        }

        /// <summary>
        /// Every subscribed property change, whatever the property, is reported as the
        /// parameterless Changed event; the property's identity is lost.
        /// </summary>
        void ElectricalProperty_ValueChanged(object sender, EventArgs e)
        {
            OnChanged();
        }

        // EDES 1.3 : adding links
        private void AddLinkedProperties()
        {
            // Thdi3 is linked to Polarity. CleanUpElectricalPropertyEventSubscriptions and
            // OnDeserialization later reassign each link to itself so the link setter runs again.
            this.thdi3Property.LinkedElectricalProperty = Polarity;
        }

        /// <summary>
        /// Update CoherenceMode with its current value
        /// </summary>
        protected void UpdateCoherenceMode(string coherenceMode)
        {
            // Order: the base subscriptions are stripped and rebuilt before the derived
            // SetCoherenceMode runs, so the derived type starts from the base wiring and can add
            // its own handlers on top.
            CleanUpElectricalPropertyEventSubscriptions();
            SetCoherenceMode(coherenceMode);
        }

        #region Property Calculations

        protected void CalculateIrFromPVCosPhi()
        {
            // Only a positive Pr produces a current. A Pr of zero or below sets Ir to 0 without
            // parsing Polarity, so a bad polarity string throws only on the positive branch.
            if (this.Pr.Value > 0)
            {
                PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
                this.Ir.Value = BasicCalculations.CurrentFromPVPowerFactor(polarity, this.Pr.Value, this.Vr.Value, this.CosPhiRated.Value);
            }
            else
            {
                //Let the select change Pr if user's want to.
                this.Ir.Value = 0;
            }
        }

        protected void CalculateIrFromSV()
        {
            // Each helper below parses Polarity first, so each throws from Enum.Parse when the
            // value is not a PolarityEnumeration name. Each writes its result through the target's
            // Value setter, where that property's events can fire.
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            this.Ir.Value = BasicCalculations.CurrentFromSV(polarity, this.Sr.Value, this.Vr.Value);
        }

        protected void CalculateIrFromVPQ()
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            this.Ir.Value = BasicCalculations.CurrentFromPQV(polarity, this.Pr.Value, this.Qr.Value, this.Vr.Value);
        }

        protected void CalculateCosPhiFromPVI()
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            this.CosPhiRated.Value = BasicCalculations.PowerFactorFromPVI(polarity, this.Pr.Value, this.Vr.Value, this.Ir.Value);
        }

        protected void CalculateSrFromVI()
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            this.Sr.Value = BasicCalculations.ApparentPowerFromVI(polarity, this.Vr.Value, this.Ir.Value);
        }

        protected void CalculatePrFromVICosPhi()
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            double Pr_calc = BasicCalculations.ActivePowerFromVIPowerFactor(polarity, this.Vr.Value, this.Ir.Value, this.CosPhiRated.Value);
            this.Pr.Value = Pr_calc;
        }

        protected void CalculateQrFromVICosPhi()
        {
            PolarityEnumeration polarity = (PolarityEnumeration)Enum.Parse(typeof(PolarityEnumeration), this.Polarity.Value);
            this.Qr.Value = BasicCalculations.ReactivePowerFromVIPowerFactor(polarity, this.Vr.Value, this.Ir.Value, this.CosPhiRated.Value);

        }

        protected void CalculateZ1()
        {
            this.Z1.Value = BasicCalculations.Impedance(this.R1.Value, this.X1.Value);
        }

        protected void CalculateR1DividedByX1()
        {
            // Plain double division, so no exception is thrown. An X1 of 0 gives positive or
            // negative infinity, or NaN when R1 is also 0. For R1 = 0.2 and X1 = 0.08 the result
            // is 2.5.
            this.R1DividedByX1.Value = this.R1.Value / this.X1.Value;
        }

        #endregion Property Calculations

        protected void UpdateThdi3Applicability()
        {
            // Unconditionally marks Thdi3 applicable, regardless of polarity or coherence mode.
            thdi3Property.IsApplicable = true;

            // Keep this method if Thdi is not applicable for a component
        }

        protected void OnChanged()
        {
            // Raised only when a handler is attached. EventArgs.Empty carries no detail about
            // which property changed.
            if (Changed != null)
            {
                Changed(this, EventArgs.Empty);
            }
        }

        protected void CoherenceModeProperty_ValueChanging(Object sender, CancelValueChangeEventArgs e)
        {
            // A null ComponentChangeChoice, or any value other than WiringSystemChoice.Swap as a
            // string, reapplies the coherence mode; only an active Swap choice skips it.
            if (ComponentChangeChoice != null)
            {
                if (this.ComponentChangeChoice.Value != WiringSystemChoice.Swap.ToString())
                {
                    // Changed to a new coherence mode
                    UpdateCoherenceMode(this.coherenceModeProperty.Value);
                }
            }
            else
            {
                // Changed to a new coherence mode
                UpdateCoherenceMode(this.coherenceModeProperty.Value);
            }
        }

        protected void CleanUpElectricalPropertyEventSubscriptions()
        {
            // Removes every ValueChanging and ValueChanged subscription on the properties the
            // helper returns, including handlers that derived types added.
            foreach (ElectricalProperty ep in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                ep.DeleteValueChangingSubscriptions();
                ep.DeleteValueChangedSubscriptions();
                if (ep.LinkedElectricalProperty != null)
                {
                    // The self-assignment calls the LinkedElectricalProperty setter again, so the
                    // setter can re-establish the link after the deletions above.
                    ep.LinkedElectricalProperty = ep.LinkedElectricalProperty;
                }
            }
            // The coherence handler is re-added before the general subscribe. That call removes
            // one copy and adds one back, which leaves it attached once if the deletions above had
            // removed it.
            this.coherenceModeProperty.ValueChanging += CoherenceModeProperty_ValueChanging;

            //EDES 2019807094, restoration of a mailing loop 

            SubscribeToElectricalPropertyValueChangedEvent();
        }

        public void DisableCoheranceMode()
        {
            // The flag makes repeated calls no-ops. IsEventEnabled is set to false on every
            // property while the subscriptions themselves stay in place, so EnableCoheranceMode
            // can switch them back on.
            if (this.isCoheranceModeEnabled == true)
            {
                foreach (var prop in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
                {
                    prop.IsEventEnabled = false;
                }

                this.isCoheranceModeEnabled = false;
            }
        }

        public void EnableCoheranceMode()
        {
            // Mirrors DisableCoheranceMode. The constructor sets the flag to true, so this does
            // nothing until a disable has happened.
            if (this.isCoheranceModeEnabled == false)
            {
                foreach (var prop in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
                {
                    prop.IsEventEnabled = true;
                }

                this.isCoheranceModeEnabled = true;
            }
        }

        public static double CalculatePower(JaldeMex.CustomerSoftware.Kernel.ElectricalResources.PolarityEnumeration polarity, double voltage, double maxCurrentDemand)
        {
            // Static and independent of instance state. A polarity not listed in the switch
            // reaches no case and returns 0. For ThreePhases, 400 V and 10 A give sqrt(3) x 4000,
            // about 6928; for OnePhase the same inputs give 4000 / sqrt(3), about 2309.
            double result = 0;
            switch (polarity)
            {
                // The voltage is phase to phase, as 071's BasicCalculations read it.
                case PolarityEnumeration.OnePhase:
                case PolarityEnumeration.OnePhaseNeutral:
                    {
                        result = (voltage * maxCurrentDemand) / Math.Sqrt(3);
                    }
                    break;
                case PolarityEnumeration.TwoPhases:
                    {
                        // For example, 400 V and 10 A give 4000.
                        result = voltage * maxCurrentDemand;
                    }
                    break;
                case PolarityEnumeration.ThreePhases:
                case PolarityEnumeration.ThreePhasesNeutral:
                    {
                        result = (Math.Sqrt(3) * voltage * maxCurrentDemand);
                    }
                    break;
            }

            return result;
        }

        /// <summary>
        /// Update property after component is addded.
        /// </summary>
        public virtual void UpdatePropertyAfterComponentAdded()
        {
        }


        #endregion Methods

        #region IIdentifiable Members

        /// <summary>
        /// Unique identifiers are represented as Guid in most cases.
        /// <seealso cref="JaldeMex.CustomerSoftware.Kernel.ElectricalResources.IIdentifiable"/>
        /// </summary>
        public Guid Id
        {
            get
            {
                return componentId;
            }
            // The setter replaces the constructor-generated Guid; nothing here checks that the new
            // value is unique.
            set
            {
                componentId = value;
            }
        }

        #endregion IIdentifiable Members

        #region IDeserializationCallback Membres

        /// <summary>
        /// Called when the object has been completeley derserialized, it is useless to initialize a not serialized fields
        /// because they are not deserialized. They have their defaut value.
        /// </summary>
        /// <param name="sender"></param>
        public virtual void OnDeserialization(object sender)
        {
            // Each property first gets the shared resources object and its own deserialization
            // step. Its link is then reassigned to itself so the link setter runs again.
            foreach (ElectricalProperty ep in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                ep.AssemblyResources = ElectricalEquipmentResources.Instance;
                ep.OnDeserialization(this);
                if (ep.LinkedElectricalProperty != null)
                {
                    ep.LinkedElectricalProperty = ep.LinkedElectricalProperty;
                }
            }

            // The events are non-serialized and start empty after deserialization, so the
            // coherence handler is attached again before the mode is reassigned below.
            this.coherenceModeProperty.ValueChanging += CoherenceModeProperty_ValueChanging;

            // The self-assignment runs the Value setter. If that setter raises ValueChanging, the
            // handler attached just above reapplies the stored coherence mode through
            // SetCoherenceMode. The general subscribe that follows then restores the ValueChanged
            // wiring.
            CoherenceMode.Value = CoherenceMode.Value;

            //EDES 2019807094, restoration of a mailing loop 

            SubscribeToElectricalPropertyValueChangedEvent();
        }

        #endregion
    }
}
