/*
 * Keeps a cable's installation settings as electrical properties and keeps them consistent with
 * the owner cable. The settings are situation, installation system, sub-installation system,
 * touching-circuit arrangement and count, air and ground temperature, ground thermal resistivity,
 * trays, reference method, number and description. The constructor only creates the parsers and
 * the copy list, so Initialize must run next to build the properties, let the subclass build its
 * dependency tree, load defaults, and set the temperature bounds and description. Once subscribed,
 * handlers pass changes in the installation choices and the cable's live conductor type to
 * AllowedMethodsParser. Changes in situation or insulation re-run the temperature bounds. Copies
 * pair properties by index through CopiedProperties. After deserialization, OnDeserialization
 * reattaches every property.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Events;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Mathematics;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.InternationalIec.Utilities;
using System.Collections;
using System.ComponentModel;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral.MethodOfInstallation
{
    /// <summary>
    /// Subclasses supply the F2 touching-conductor factor and the dependency tree between
    /// properties, and everything else is shared here.
    /// </summary>
    [Serializable]
    public abstract class CableMethodOfInstallation : IHasElectricalProperty, IDeserializationCallback, INotifyPropertyChanged
    {
        #region Members

        /// <summary>
        /// Created with this instance so the parser can read and restrict this object's properties;
        /// every choice handler and default load goes through it.
        /// </summary>
        private AllowedMethodsParser allowedMethodParser;
        /// <summary>
        /// Copying pairs this list's entries by index with the target's list, so source and target
        /// must add the same properties in the same order.
        /// </summary>
        private List<ElectricalProperty> copiedProperties;
        private bool isApplicable = true;
        private DescriptionsParser descriptionParser;
        /// <summary>
        /// Not serialized, so it is false again after deserialization until a caller sets it.
        /// </summary>
        [NonSerialized]
        private bool isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
        /// <summary>
        /// Readonly through OwnerCable. The live conductor type and insulation subscriptions,
        /// temperature bounds and defaults all read from this cable.
        /// </summary>
        private Cable ownerCable;
        private IntegerElectricalProperty additionalTouchingCircuitsNumberOfProperty;
        private DoubleElectricalProperty ambientTemperatureAirProperty;
        private DoubleElectricalProperty ambientTemperatureGroundProperty;
        private StringCollectionElectricalProperty arrangementTouchingCircuitProperty;
        private StringElectricalProperty descriptionProperty;
        private DoubleCollectionElectricalProperty groundThermalResistivityProperty;
        private StringElectricalProperty installationMethodNumber;
        private StringCollectionElectricalProperty installationProperty;
        private IntegerElectricalProperty numberOfTrays;
        private StringElectricalProperty referenceMethod;
        private StringCollectionElectricalProperty situationProperty;
        private StringCollectionElectricalProperty subInstallationSystemProperty;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves every property field null. Initialize, or a caller that does the same steps, must
        /// run before any property accessor, handler or copy is used.
        /// </summary>
        protected CableMethodOfInstallation(Cable owner)
        {
            this.ownerCable = owner;
            this.allowedMethodParser = new AllowedMethodsParser(this);
            this.descriptionParser = new DescriptionsParser(this);
            this.copiedProperties = new List<ElectricalProperty>();
        }

        #endregion

        #region Interfaces methods and properties

        /// <summary>
        /// Kept out of serialization, so a deserialized instance starts with no PropertyChanged
        /// subscribers.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Each property gets its resource source and owner back, because those links are not
        /// restored by deserialization alone. If the cable already had an installation method, this
        /// instance becomes the cable's method and reads the cable's wishes. It then subscribes to
        /// events and loads the conductor-type defaults, and afterwards writes the saved wishes
        /// back, so the defaults don't replace them. In the other case only the defaults load, and
        /// no event handlers are attached.
        /// </summary>
        public void OnDeserialization(object sender)
        {
            foreach (ElectricalProperty property in ElectricalPropertyHelper.GetElectricalPropertyCollection(this))
            {
                property.AssemblyResources = ElectricalEquipmentResources.Instance;
                property.OwnerObject = this;
            }

            if (Cable.MethodOfInstallationPrexists)
            {
                this.ownerCable.MethodOfInstallation = this;
                MethodOfInstallationWishes moiWishes = this.ownerCable.GetMethodOfInstallationWishesFromCable;
                this.SubscribeEventOnCoherenceModeChange();
                this.LoadDefaultForCableLiveConductorType();
                this.ownerCable.SetMethodOfInstallationWishesFromCable(moiWishes);
            }
            else
            {
                this.LoadDefaultForCableLiveConductorType();
            }
        }

        /// <summary>
        /// Always true, so property helpers treat every instance as holding electrical properties.
        /// </summary>
        public bool HasElectricalProperty
        {
            get
            {
                return true;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Called only through F2TouchingConductorsForOneCable, which guards the owner and its
        /// conductor type and handles a null reference.
        /// </summary>
        protected abstract double ReadF2TouchingConductorsForOneCable();

        /// <summary>
        /// Called by Initialize after the properties exist and are listed, and before defaults are
        /// loaded.
        /// </summary>
        protected abstract void CreatePropertyDependencyTree();

        /// <summary>
        /// Plain flag with no logic here; other code reads it during coherence checks.
        /// </summary>
        public bool IsTestValueMustBeDoneInEachPropertyDuringCoherenceCheck
        {
            get
            {
                return isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck;
            }
            set
            {
                isTestValueMustBeDoneInEachPropertyDuringCoherenceCheck = value;
            }
        }

        /// <summary>
        /// Delegates to the helper, which works on this object's electrical properties.
        /// </summary>
        public void CleanAllEvents()
        {
            ElectricalPropertyHelper.CleanAllEvents(this);
        }

        /// <summary>
        /// The order matters. Properties must exist before they are listed, the dependency tree and
        /// defaults act on the listed properties, and temperature bounds read Situation and the
        /// cable's insulation. Event subscription is not part of this sequence and must be done
        /// separately with SubscribeEventOnCoherenceModeChange.
        /// </summary>
        public virtual void Initialize()
        {
            this.BuildProperties();
            this.InitializeCopiedProperties();
            this.CreatePropertyDependencyTree();
            this.LoadDefaultForCableLiveConductorType();
            this.UpdateTemperatureBoundsAndApplicability();
            this.UpdateDescription();
        }

        /// <summary>
        /// Adds eight entries on each call, so calling it twice duplicates them and breaks the
        /// index pairing used by copying. An override must keep the same order on both sides of a
        /// copy.
        /// </summary>
        public virtual void InitializeCopiedProperties()
        {
            this.copiedProperties.Add(this.Situation);
            this.copiedProperties.Add(this.InstallationSystem);
            this.copiedProperties.Add(this.SubInstallationSystem);
            this.copiedProperties.Add(this.ArrangementTouchingCircuit);
            this.copiedProperties.Add(this.AmbientTemperatureAir);
            this.copiedProperties.Add(this.AmbientTemperatureGround);
            this.copiedProperties.Add(this.GroundThermalResistivity);
            this.copiedProperties.Add(this.AdditionalTouchingCircuitsNumberOf);
        }        
        /// <summary>
        /// Each property gets the shared resource instance, its resource key, this runtime type and
        /// this owner, plus the name of the accessor that exposes it. Existing property objects are
        /// replaced, so references taken earlier no longer point at this object's properties.
        /// </summary>
        protected virtual void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            this.ambientTemperatureGroundProperty = new DoubleElectricalProperty(resources, "EC.CBL.MOI.ATT.AmbientTemperatureGround", this.GetType(), this, "AmbientTemperatureGround");
            this.ambientTemperatureAirProperty = new DoubleElectricalProperty(resources, "EC.CMP.ATT.AmbientTemperatureAir", this.GetType(), this, "AmbientTemperatureAir");          
            this.arrangementTouchingCircuitProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.ATT.ArrangementTouchingCircuit", this.GetType(), this, "ArrangementTouchingCircuit");
            this.additionalTouchingCircuitsNumberOfProperty = new IntegerCollectionElectricalProperty(resources, "EC.CBL.ATT.AdditionalTouchingCircuitsNumberOf", this.GetType(), this, "AdditionalTouchingCircuitsNumberOf");
            this.situationProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.MOI.ATT.Situation", this.GetType(), this, "Situation");
            this.installationProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.MOI.ATT.InstallationSystem", this.GetType(), this, "InstallationSystem");
            this.subInstallationSystemProperty = new StringCollectionElectricalProperty(resources, "EC.CBL.MOI.ATT.SubInstallationSystem", this.GetType(), this, "SubInstallationSystem");
            this.groundThermalResistivityProperty = new DoubleCollectionElectricalProperty(resources, "EC.CBL.ATT.GroundThermalResistivity", this.GetType(), this, "GroundThermalResistivity");
            this.installationMethodNumber = new StringElectricalProperty(resources, "EC.CBL.MOI.ATT.InstallationMethodNumber", this.GetType(), this, "InstallationMethodNumber");
            this.numberOfTrays = new IntegerElectricalProperty(resources, "EC.CBL.MOI.ATT.NumberOfTrays", this.GetType(), this, "NumberOfTrays");
            this.ReferenceMethod = new StringElectricalProperty(resources, "EC.CBL.MOI.ATT.ReferenceMethod", this.GetType(), this, "ReferenceMethod");
            this.Description = new StringElectricalProperty(resources, "EC.CBL.MOI.ATT.Description", this.GetType(), this, "Description");
        }

        /// <summary>
        /// Same as CreateCopyForCable with this object's own cable as the owner.
        /// </summary>
        public CableMethodOfInstallation CreateCopy()
        {
            return this.CreateCopyForCable(this.OwnerCable);
        }

        /// <summary>
        /// The factory decides the concrete type for the cable. The target's CopiedProperties must
        /// have at least as many entries as this one's, or the indexed loops throw.
        /// </summary>
        public CableMethodOfInstallation CreateCopyForCable(Cable cable)
        {
            CableMethodOfInstallation newCableMoi = Utilities.ElectricalComponentFactory.Instance.CreateCableMethodOfInstallation(cable);
            // IMPORTANT SEQUENCE
            newCableMoi.LoadDefaultForCableLiveConductorType();
            newCableMoi.SubscribeEventOnCoherenceModeChange();
            CopyTo(newCableMoi);

            // After the values are copied, each paired property also takes the source's owner
            // property name and change delegates.
            for (int i = 0; i < this.CopiedProperties.Count; ++i)
            {
                ElectricalProperty source = this.CopiedProperties[i];
                ElectricalProperty destination = newCableMoi.CopiedProperties[i];
                CopyPropertyDelegate(source, destination);
            }
            // IMPORTANT update before copy
            newCableMoi.UpdateTemperatureBoundsAndApplicability();
            this.CopyTemperature(newCableMoi);
            return newCableMoi;
        }

        /// <summary>
        /// Does nothing for a null target. An applicable source value is written with the normal
        /// value test. A non-applicable value is written without the test and the target is marked
        /// non-applicable, so a value that may be out of range still transfers.
        /// </summary>
        public void CopyTo(CableMethodOfInstallation newCableMoi)
        {
            if (newCableMoi != null)
            {
                for (int i = 0; i < this.CopiedProperties.Count; ++i)
                {
                    ElectricalProperty source = this.CopiedProperties[i];
                    ElectricalProperty destination = newCableMoi.CopiedProperties[i];

                    if (source.IsApplicable)
                    {
                        destination.IsApplicable = true;
                        destination.WriteValue(source.ReadValue());
                    }
                    else
                    {
                        destination.IsApplicable = false;
                        destination.WriteValueWithoutValueTest(source.ReadValue());
                    }
                }
                // Description is not in CopiedProperties, so it is copied by hand with the same
                // applicability rule.
                if (this.Description.IsApplicable)
                {
                    newCableMoi.Description.IsApplicable = true;
                    newCableMoi.Description.WriteValue(this.Description.ReadValue());
                }
                else
                {
                    newCableMoi.Description.IsApplicable = false;
                    newCableMoi.Description.WriteValueWithoutValueTest(this.Description.ReadValue());
                }
            }
        }

        /// <summary>
        /// These three properties were already copied by CopyTo. They are assigned again through
        /// Value after the copy's bounds were updated.
        /// </summary>
        private void CopyTemperature(CableMethodOfInstallation newCableMoi)
        {
            newCableMoi.AmbientTemperatureAir.Value = this.AmbientTemperatureAir.Value;
            newCableMoi.GroundThermalResistivity.Value = this.GroundThermalResistivity.Value;
            newCableMoi.AmbientTemperatureGround.Value = this.AmbientTemperatureGround.Value;
        }

        /// <summary>
        /// Copies only the wiring, meaning the owner property name and the three change delegates.
        /// Values and applicability are left to CopyTo.
        /// </summary>
        protected static void CopyPropertyDelegate(ElectricalProperty sourceProperty, ElectricalProperty destinationProperty)
        {
            destinationProperty.OwnerObjectPropertyName = sourceProperty.OwnerObjectPropertyName;
            destinationProperty.ChangePropertyDelegateToCall = sourceProperty.ChangePropertyDelegateToCall;
            destinationProperty.ChangePropertyIsLockedDelegateToCall = sourceProperty.ChangePropertyIsLockedDelegateToCall;
            destinationProperty.ForceChangeIsLockedPropertyDelegateToCall = sourceProperty.ForceChangeIsLockedPropertyDelegateToCall;
        }

        /// <summary>
        /// Passes the cable's LiveConductorType property to the parser, which sets the allowed
        /// values and defaults for it. OwnerCable must not be null.
        /// </summary>
        protected void LoadDefaultForCableLiveConductorType()
        {
            this.allowedMethodParser.HandlePropertyChange(this.OwnerCable.LiveConductorType);
        }

        /// <summary>
        /// Removes the handlers first. Because removing a handler that is not attached does nothing
        /// in C#, repeated calls leave each handler attached once. The first two subscriptions are
        /// on the owner cable's properties and the rest are on this object's properties.
        /// </summary>
        public virtual void SubscribeEventOnCoherenceModeChange()
        {
            this.UnSubscribeEvent();
            this.OwnerCable.LiveConductorType.ValueChanging += LiveConductorType_ValueChanging;
            this.OwnerCable.Insulation.ValueChanged += Insulation_ValueChanged;
            this.Situation.ValueChanged += Situation_ValueChanged;
            this.InstallationSystem.ValueChanged += InstallationSystem_ValueChanged;
            this.SubInstallationSystem.ValueChanged += SubInstallationSystem_ValueChanged;
            this.ArrangementTouchingCircuit.ValueChanged += ArrangementTouchingCircuit_ValueChanged;
        }

        /// <summary>
        /// Must run before these properties or the cable are dropped if the cable's events should
        /// stop calling into this instance.
        /// </summary>
        public virtual void UnSubscribeEvent()
        {
            this.OwnerCable.LiveConductorType.ValueChanging -= LiveConductorType_ValueChanging;
            this.OwnerCable.Insulation.ValueChanged -= Insulation_ValueChanged;
            this.Situation.ValueChanged -= Situation_ValueChanged;
            this.InstallationSystem.ValueChanged -= InstallationSystem_ValueChanged;
            this.SubInstallationSystem.ValueChanged -= SubInstallationSystem_ValueChanged;
            this.ArrangementTouchingCircuit.ValueChanged -= ArrangementTouchingCircuit_ValueChanged;
        }

        #region Event handling

        /// <summary>
        /// Only the allowed methods are updated here. Description and temperatures are left
        /// unchanged.
        /// </summary>
        private void ArrangementTouchingCircuit_ValueChanged(object sender, EventArgs e)
        {
            this.allowedMethodParser.HandlePropertyChange(this.ArrangementTouchingCircuit);
        }

        /// <summary>
        /// Re-evaluates the allowed methods, then rebuilds the description from the resulting
        /// values.
        /// </summary>
        void SubInstallationSystem_ValueChanged(object sender, EventArgs e)
        {
            this.allowedMethodParser.HandlePropertyChange(this.SubInstallationSystem);
            this.UpdateDescription();
        }

        /// <summary>
        /// Virtual so a subclass can replace how the description is produced. The base class
        /// delegates to the description parser.
        /// </summary>
        protected virtual void UpdateDescription()
        {
            this.descriptionParser.UpdateDescription();
        }

        /// <summary>
        /// Same pattern as the sub-installation handler: allowed methods first, then the
        /// description.
        /// </summary>
        private void InstallationSystem_ValueChanged(object sender, EventArgs e)
        {
            this.allowedMethodParser.HandlePropertyChange(this.InstallationSystem);
            this.UpdateDescription();
        }        

        /// <summary>
        /// The three current choices are read before the parser reacts to the conductor type,
        /// because the parser may change them. Afterwards the old combination is put back only if
        /// the parser still allows it.
        /// </summary>
        private void LiveConductorType_ValueChanging(object sender, CancelValueChangeEventArgs e)
        {
            string situation = this.Situation.Value;
            string installation = this.InstallationSystem.Value;
            string subInstallation = this.SubInstallationSystem.Value;

            this.allowedMethodParser.HandlePropertyChange(this.OwnerCable.LiveConductorType);
            this.UpdateDescription();

            this.SetMatchingMethodOfInstallationIfPossible(situation, installation, subInstallation);
        }

        /// <summary>
        /// If the previous combination is not allowed, the values the parser chose stay in place.
        /// For example, if all three old values are still allowed after the switch, they are
        /// restored unchanged.
        /// </summary>
        void SetMatchingMethodOfInstallationIfPossible(string previousSituation, string previousInstallationSystem, string previousSubInstallationSystem)
        {
            if (this.allowedMethodParser.IsMethodAllowed(previousSituation, previousInstallationSystem, previousSubInstallationSystem))
            {
                this.Situation.Value = previousSituation;
                this.InstallationSystem.Value = previousInstallationSystem;
                this.SubInstallationSystem.Value = previousSubInstallationSystem;
            }
        }

        /// <summary>
        /// A situation change can move the cable between buried and not buried, so temperature
        /// applicability and bounds are recomputed after the description.
        /// </summary>
        private void Situation_ValueChanged(object sender, EventArgs e)
        {
            this.allowedMethodParser.HandlePropertyChange(this.Situation);
            this.UpdateDescription();
            this.UpdateTemperatureBoundsAndApplicability();
        }

        /// <summary>
        /// Insulation changes only the temperature bounds, not the allowed methods.
        /// </summary>
        private void Insulation_ValueChanged(object sender, EventArgs e)
        {
            this.UpdateTemperatureBoundsAndApplicability();
        }

        /// <summary>
        /// Makes this instance the owner cable's installation method, which is how a copy from
        /// CreateCopy gets adopted.
        /// </summary>
        public void Accept()
        {
            this.ownerCable.MethodOfInstallation = this;
        }

        #endregion

        #region Method of installation accessors and mutators

        /// <summary>
        /// A null value maps to NoNeighbourCircuit. Any other value must match an enum member name
        /// exactly, since Enum.Parse without ignoreCase is case-sensitive, or an ArgumentException
        /// is thrown.
        /// </summary>
        public CableArrangementTouchingCircuit ConvertArrangementTouchingCircuitAsEnum()
        {
            return this.ArrangementTouchingCircuit.Value == null
                ? CableArrangementTouchingCircuit.NoNeighbourCircuit
                : (CableArrangementTouchingCircuit)Enum.Parse(typeof(CableArrangementTouchingCircuit), this.ArrangementTouchingCircuit.Value);
        }
        /// <summary>
        /// There is no null guard, so a null live conductor type value makes Enum.Parse throw
        /// ArgumentNullException.
        /// </summary>
        public CableLiveConductorType ConvertLiveConductorTypeAsEnum()
        {
            return (CableLiveConductorType)Enum.Parse(typeof(CableLiveConductorType), this.OwnerCable.LiveConductorType.Value);
        }

        #region Convert property to CableArrangementHorizontalVertical

        /// <summary>
        /// Returns the vertical arrangement only when the sub-installation value is set,
        /// applicable, and equal to one of the two vertical-spacing values ignoring case. Any other
        /// case, including a non-applicable value, gives NoVertical.
        /// </summary>
        public CableArrangementHorizontalVertical ReadHorizontalArrangementFromSubInstallationSystem()
        {
            if (this.subInstallationSystemProperty.Value != null
                && this.subInstallationSystemProperty.IsApplicable
                && (this.subInstallationSystemProperty.Value.Equals("vertical_spaced_in_the_air", StringComparison.OrdinalIgnoreCase)
                || this.subInstallationSystemProperty.Value.Equals("on_vertical_spaced_more_than_03_times_cable_diameter_from_a_wall", StringComparison.OrdinalIgnoreCase)))
            {
                return CableArrangementHorizontalVertical.VerticalSpacedInAirOrWall;
            }
            return CableArrangementHorizontalVertical.NoVertical;
        }

        #endregion

        #region Temperatures

        /// <summary>
        /// Raises PropertyChanged only when the value really changes, so setting the same value
        /// twice notifies once.
        /// </summary>
        public bool IsApplicable
        {
            get { return this.isApplicable; }
            set
            {
                if (this.IsApplicable != value)
                {
                    this.isApplicable = value;
                    this.OnPropertyChanged("IsApplicable");
                }
            }
        }

        #endregion

        #endregion

        #endregion

        #region Methods of installation accessors

        /// <summary>
        /// Returns the internal list itself, not a copy, so changes made through it affect copying
        /// and UserProperties.
        /// </summary>
        public IList<ElectricalProperty> CopiedProperties
        {
            get
            {
                return this.copiedProperties;
            }
        }
        /// <summary>
        /// Lets subclasses drive the same parser the base handlers use.
        /// </summary>
        protected AllowedMethodsParser AllowedMethodParser
        {
            get
            {
                return this.allowedMethodParser;
            }
        }

        /// <summary>
        /// Returns -1 when there is no owner cable or its live conductor type value is null. A
        /// NullReferenceException from the subclass also gives -1, but only when the regulation
        /// setting is "PortugalIec". Otherwise it is rethrown with its original stack.
        /// </summary>
        public double F2TouchingConductorsForOneCable
        {
            get
            {
                double result = -1;

                if (this.OwnerCable != null && (this.OwnerCable.LiveConductorType.Value != null))
                {
                    try
                    {
                        result = this.ReadF2TouchingConductorsForOneCable();
                    }
                    catch (NullReferenceException )
                    {
                        if (ElectricalResourcesResources.Instance.RegulationAreaSetting != "PortugalIec")
                        {
                            throw;
                        }
                    }
                }

                return result;
            }
        }
        /// <summary>
        /// Applicable only for buried cables, and its bounds follow the insulation's buried limits.
        /// </summary>
        public DoubleElectricalProperty AmbientTemperatureGround
        {
            get { return this.ambientTemperatureGroundProperty; }
            protected set
            {
                this.ambientTemperatureGroundProperty = value;
            }
        }
        /// <summary>
        /// Applicable only for cables that are not buried, and its bounds follow the insulation's
        /// in-air limits.
        /// </summary>
        public DoubleElectricalProperty AmbientTemperatureAir
        {
            get { return this.ambientTemperatureAirProperty; }
            protected set { this.ambientTemperatureAirProperty = value; }
        }
        /// <summary>
        /// Its changes pass through the allowed-methods parser, and
        /// ConvertArrangementTouchingCircuitAsEnum parses its text value.
        /// </summary>
        public StringCollectionElectricalProperty ArrangementTouchingCircuit
        {
            get
            {
                return this.arrangementTouchingCircuitProperty;
            }
            protected set
            {
                this.arrangementTouchingCircuitProperty = value;
            }
        }
        /// <summary>
        /// Built as an integer collection property although it is exposed through this type.
        /// </summary>
        public IntegerElectricalProperty AdditionalTouchingCircuitsNumberOf
        {
            get
            {
                return this.additionalTouchingCircuitsNumberOfProperty;
            }
            protected set
            {
                this.additionalTouchingCircuitsNumberOfProperty = value;
            }
        }
        /// <summary>
        /// Drives IsCableBuried, so it controls both the temperature applicability and which bounds
        /// are updated.
        /// </summary>
        public StringCollectionElectricalProperty Situation
        {
            get
            {
                return this.situationProperty;
            }
            protected set
            {
                this.situationProperty = value;
            }
        }
        /// <summary>
        /// Changes trigger the allowed-methods parser and a description update.
        /// </summary>
        public StringCollectionElectricalProperty InstallationSystem
        {
            get
            {
                return this.installationProperty;
            }
            protected set
            {
                this.installationProperty = value;
            }
        }
        /// <summary>
        /// Also read by ReadHorizontalArrangementFromSubInstallationSystem.
        /// </summary>
        public StringCollectionElectricalProperty SubInstallationSystem
        {
            get
            {
                return this.subInstallationSystemProperty;
            }
            protected set
            {
                this.subInstallationSystemProperty = value;
            }
        }
        /// <summary>
        /// Set by BuildProperties but not handled by any handler or copy in this class.
        /// </summary>
        public StringElectricalProperty ReferenceMethod
        {
            get
            {
                return this.referenceMethod;
            }
            protected set
            {
                this.referenceMethod = value;
            }
        }
        /// <summary>
        /// Applicable only when the cable is buried, like the ground temperature.
        /// </summary>
        public DoubleCollectionElectricalProperty GroundThermalResistivity
        {
            get
            {
                return this.groundThermalResistivityProperty;
            }
            protected set
            {
                this.groundThermalResistivityProperty = value;
            }
        }
        /// <summary>
        /// Created in BuildProperties and not in the copied list.
        /// </summary>
        public StringElectricalProperty InstallationMethodNumber
        {
            get
            {
                return this.installationMethodNumber;
            }
            protected set
            {
                this.installationMethodNumber = value;
            }
        }
        /// <summary>
        /// Copied separately in CopyTo and rebuilt by UpdateDescription.
        /// </summary>
        public StringElectricalProperty Description
        {
            get
            {
                return this.descriptionProperty;
            }
            protected set
            {
                this.descriptionProperty = value;
            }
        }
        /// <summary>
        /// Created in BuildProperties. Copying and the handlers in this class do not touch it.
        /// </summary>
        public IntegerElectricalProperty NumberOfTrays
        {
            get
            {
                return this.numberOfTrays;
            }
            protected set
            {
                this.numberOfTrays = value;
            }
        }

        /// <summary>
        /// Looked up by the runtime type, so each subclass can have its own label under the shared
        /// key.
        /// </summary>
        public string ShortLabel
        {
            get
            {
                return ElectricalEquipmentResources.Instance.GetLocalizedValue(this.GetType(), "EC.CBL.MOI.Name", ".ShortLabel");
            }
        }
        /// <summary>
        /// Same lookup as ShortLabel with the help-text suffix.
        /// </summary>
        public string HelpText
        {
            get
            {
                return ElectricalEquipmentResources.Instance.GetLocalizedValue(this.GetType(), "EC.CBL.MOI.Name", ".HelpText");
            }
        }
        /// <summary>
        /// Has no setter. The owner is fixed by the constructor, and a copy for another cable goes
        /// through CreateCopyForCable.
        /// </summary>
        public Cable OwnerCable
        {
            get
            {
                return this.ownerCable;
            }
        }

        #endregion

        #region Test

        /// <summary>
        /// Test entry point that forwards straight to the parser.
        /// </summary>
        public void SetTestInstallationMethod(string installationMethod)
        {
            this.allowedMethodParser.SetTestInstallationMethod(installationMethod);
        }

        /// <summary>
        /// Test overload that passes the reference, number and sub-installation reference to the
        /// parser unchanged.
        /// </summary>
        public void SetTestInstallationMethod(string installationMethodReference, string installationMethodNumber, string currentSubInstallationMethodReference)
        {
            this.allowedMethodParser.SetTestInstallationMethod(installationMethodReference, installationMethodNumber, currentSubInstallationMethodReference);
        }

        #endregion

        #region Temperature
        /// <summary>
        /// Update properties applicability : If the cable is buried, ambient temperature air is not applicable, otherwise it is.
        /// </summary>
        protected void UpdateTemperatureApplicability(bool cableIsBuried)
        {
            this.AmbientTemperatureAir.IsApplicable = !cableIsBuried;
            this.AmbientTemperatureGround.IsApplicable = cableIsBuried;
            // Ground thermal resistivity follows the same rule as ground temperature: applicable
            // only when buried.
            this.GroundThermalResistivity.IsApplicable = cableIsBuried;
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, and a null situation counts as not buried.
        /// </summary>
        public bool IsCableBuried()
        {
            return (this.Situation.Value == "Buried_in_ground");
        }

        #endregion

        /// <summary>
        /// Computes the buried state once and passes it to both steps, so applicability and bounds
        /// always agree.
        /// </summary>
        internal void UpdateTemperatureBoundsAndApplicability()
        {
            bool cableIsBuried = this.IsCableBuried();
            this.UpdateTemperatureApplicability(cableIsBuried);
            this.UpdateTemperatureBounds(cableIsBuried);
        }

        /// <summary>
        /// Updates bounds only on the temperature that applies, either ground when buried or air
        /// otherwise, and leaves the other property's limits as they were.
        /// </summary>
        private void UpdateTemperatureBounds(bool isCableBuried)
        {
            // Update TemperatureBound
            DoubleBounds temperatureBound = ElectricalResourcesFactory.Instance.CableNormativeElement.ReadTemperatureBounds(this.ownerCable.Insulation.Value, isCableBuried);
            // A value above the new maximum is lowered to it and a warning is sent before the
            // maximum is stored. For example, a maximum of 40 with a current value of 45 sets the
            // value to 40 and reports 40 degrees. A value below the new minimum is not raised.
            if (isCableBuried)
            {
                this.AmbientTemperatureGround.Minimum = temperatureBound.Min;
                if (this.AmbientTemperatureGround.Value > temperatureBound.Max)
                {
                    this.AmbientTemperatureGround.Value = temperatureBound.Max;
                    SendMessage("CBL.Warning.Insulation.AmbientTemperatureGround.LoweredToMax", ElectricalPropertyBuilder.Build(temperatureBound.Max, Power10Ratio.Unit, MksaUnit.Degree));
                }
                this.AmbientTemperatureGround.Maximum = temperatureBound.Max;
            }
            else
            {
                // Same clamping as the ground branch, but here the warning is sent before the
                // value is lowered.
                this.AmbientTemperatureAir.Minimum = temperatureBound.Min;
                if (this.AmbientTemperatureAir.Value > temperatureBound.Max)
                {
                    SendMessage("CBL.Warning.Insulation.AmbientTemperatureGround.LoweredToMax", ElectricalPropertyBuilder.Build(temperatureBound.Max, Power10Ratio.Unit, MksaUnit.Degree));
                    this.AmbientTemperatureAir.Value = temperatureBound.Max;
                }
                this.AmbientTemperatureAir.Maximum = temperatureBound.Max;
            }
        }

        /// <summary>
        /// Uses an empty Guid as the message identifier and combines the three behaviour flags into
        /// one notification.
        /// </summary>
        private static void SendMessage(string messageId, params INotifyingParameter[] paramaters)
        {
            LocalizedMessage message = new LocalizedMessage(messageId, InternationalIecDictionaryAccessor.Instance, Guid.Empty, paramaters);
            MessagesNotifier.Instance.Notify(MessageBehavior.ThrowOutOfAnalysis | MessageBehavior.NoTrace | MessageBehavior.Standard, message);
        }

        /// <summary>
        /// Builds a new list on each call with the cable's LiveConductorType first and the copied
        /// properties after it. With the base copied list this gives nine entries.
        /// </summary>
        public virtual List<ElectricalProperty> UserProperties
        {
            get
            {
                List<ElectricalProperty> result = new List<ElectricalProperty>(this.copiedProperties);
                result.Insert(0, this.ownerCable.LiveConductorType);
                return result;
            }
        }

        /// <summary>
        /// Does nothing when no one is subscribed, which is always the case right after
        /// deserialization.
        /// </summary>
        protected void OnPropertyChanged(string propertyName)
        {
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
