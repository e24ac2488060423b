using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Notifying;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Basic LVNetworkFeeder component
    /// </summary>
    [Serializable]
    public abstract class LVNetworkFeeder : NetworkFeeder, ISynchronizedElectricalComponent, IIdentifiable, IConnectedToEquipotentialBounding, IVoltageSource
    {
        /// <summary>
        /// Default Vr voltage
        /// </summary>
        private static double defaultVr = -1;
        private StringCollectionElectricalProperty cablesNeutralPhaseCsaRequestedProperty;
        private DoubleElectricalProperty cosPhiShortCircuitProperty;
        private StringCollectionElectricalProperty exposedConductivePartsProperty;
        private DoubleElectricalProperty ifProperty;
        private DoubleElectricalProperty if2minProperty;
        private DoubleElectricalProperty ik1minProperty;
        private BooleanElectricalProperty isEquipotentialBondingProperty;
        private BooleanElectricalProperty neutralDistributedProperty;
        private DoubleElectricalProperty raProperty;
        private DoubleElectricalProperty rbProperty;
        private DoubleElectricalProperty rNProperty;
        private DoubleElectricalProperty rPEProperty;
        private DoubleElectricalProperty rPhProperty;
        private StringCollectionElectricalProperty typeOfProperty;
        private DoubleElectricalProperty xNProperty;
        private DoubleElectricalProperty xPEProperty;
        private DoubleElectricalProperty xPhProperty;
        private DoubleElectricalProperty zNProperty;
        private DoubleElectricalProperty zPEProperty;
        private DoubleElectricalProperty zPhProperty;
        private DoubleElectricalProperty zxProperty;

        private DoubleElectricalProperty voltageDropPercentageProperty;

        private ISynchronizedElectricalComponentManager parentManager;

        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LVNetworkFeeder"/> class.
        /// </summary>
        protected LVNetworkFeeder()
            : base()
        {
            // Properties must exist before the synchronized dictionary is built, because
            // BuildSynchronizableProperties reads the Key of typeOfProperty and
            // voltageDropPercentageProperty and would throw on null.
            BuildProperties();
            BuildSynchronizableProperties();
			
			// The handler is attached only after BuildProperties has created typeOfProperty;
			// attaching earlier would dereference a null TypeOf.
			TypeOf.PropertyChanged += TypeOf_PropertyChanged;
        }

        /// <summary>
        /// Keeps the earthing arrangement in step with the chosen source type: an insulated-earth
        /// transformer selects TN_S and a neutral-earthed transformer selects TT. Other source
        /// types leave the arrangement unchanged.
        /// </summary>
        private void TypeOf_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                if(TypeOf.Value == LvFeederTypeofSourceEnumeration.TransformerWithInsulatedEarth.ToString())
                {
                    // The value is assigned only when the target arrangement is among the allowed
                    // values, so a value list without TN_S leaves the current arrangement as it
                    // is.
                    if (SystemEarthingArrangement.ValueList.ContainsKey(SystemEarthingArrangementEnumeration.TN_S.ToString()))
                        SystemEarthingArrangement.Value = SystemEarthingArrangementEnumeration.TN_S.ToString();
                }
            }
            // A separate check for the neutral-earthed case; at most one of the two branches can
            // match, since TypeOf.Value is compared with two different enumeration names.
            if (e.PropertyName == "Value")
            {
                if (TypeOf.Value == LvFeederTypeofSourceEnumeration.TransformerWithNeutralEarthed.ToString())
                {
                    // Same guard as above: TT is applied only if the value list offers it.
                    if (SystemEarthingArrangement.ValueList.ContainsKey(SystemEarthingArrangementEnumeration.TT.ToString()))
                        SystemEarthingArrangement.Value = SystemEarthingArrangementEnumeration.TT.ToString();
                }
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Value of the cosinus Phi of the network at the connection point for the short-circuit currents
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty CosPhiShortCircuit
        {
            get { return cosPhiShortCircuitProperty; }
        }

        /// <summary>
        /// Type of source 
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty TypeOf
        {
            get { return typeOfProperty; }
        }

        /// <summary>
        /// User criteria for neutral CSAs
        /// </summary>
        public StringCollectionElectricalProperty CablesNeutralPhaseCsaRequested
        {
            get { return cablesNeutralPhaseCsaRequestedProperty; }
        }

        /// <summary>
        /// Single-phase short-circuit currents as close as possible to minimum and maximum values (Ik1min)
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty Ik1min
        {
            get { return ik1minProperty; }
        }

        /// <summary>
        /// Programmed setting value of the protection current settings of the substation protective device, 
        /// which is used also for LV/LV transformer source
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty If
        {
            get { return ifProperty; }
        }

        /// <summary>
        /// Two-phase short-circuit currents as close as possible to minimum and maximum values
        /// </summary>
        public DoubleElectricalProperty If2min
        {
            get { return if2minProperty; }
        }

        /// <summary>
        /// Neutral is distributed or not. Not distributed only used for LV/LV transformer source
        /// </summary>
        public BooleanElectricalProperty NeutralDistributed
        {
            get { return neutralDistributedProperty; }
        }

        /// <summary>
        /// Types of the accessible exposed-conductive-part connected to the earth lead of the main earthing terminal of the installation, 
        /// where the consumer circuit studied is fed
        /// </summary>
        public StringCollectionElectricalProperty ExposedConductiveParts
        {
            get { return exposedConductivePartsProperty; }
        }

        /// <summary>
        /// Does the installation have an equipotential bonding system that incorporates all extraneous conductive parts?
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty IsEquipotentialBonding
        {
            get { return isEquipotentialBondingProperty; }
        }

        /// <summary>
        /// Resistance Ra in Ohm
        /// </summary>
        public DoubleElectricalProperty Ra
        {
            get { return raProperty; }
        }

        /// <summary>
        /// Resistance Rb in Ohm
        /// </summary>
        public DoubleElectricalProperty Rb
        {
            get { return rbProperty; }
        }

        /// <summary>
        /// Phase Impedance value in Ohm
        /// </summary>
        public DoubleElectricalProperty Zx
        {
            get { return zxProperty; }
        }

        /// <summary>
        /// Voltage droop in %
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty VoltageDropPercentage
        {
            get { return voltageDropPercentageProperty; }
        }

        /// <summary>
        /// Phase resistance at operating conditions
        /// </summary>
        public DoubleElectricalProperty RPh
        {
            get { return rPhProperty; }
        }

        /// <summary>
        /// Phase reactance at operating conditions
        /// </summary>
        public DoubleElectricalProperty XPh
        {
            get { return xPhProperty; }
        }

        /// <summary>
        /// Phase Impedance at operating conditions
        /// </summary>
        public DoubleElectricalProperty ZPh
        {
            get { return zPhProperty; }
        }

        /// <summary>
        /// Neutral resistance at operating conditions
        /// </summary>
        public DoubleElectricalProperty RN
        {
            get { return rNProperty; }
        }

        /// <summary>
        /// Neutral reactance at operating conditions
        /// </summary>
        public DoubleElectricalProperty XN
        {
            get { return xNProperty; }
        }

        /// <summary>
        /// Neutral Impedance at operating conditions
        /// </summary>
        public DoubleElectricalProperty ZN
        {
            get { return zNProperty; }
        }

        /// <summary>
        /// Protection conductor resistance at operating conditions
        /// </summary>
        public DoubleElectricalProperty RPE
        {
            get { return rPEProperty; }
        }

        /// <summary>
        /// Protection conductor reactance at operating conditions
        /// </summary>
        public DoubleElectricalProperty XPE
        {
            get { return xPEProperty; }
        }

        /// <summary>
        /// Protection conductor Impedance at operating conditions
        /// </summary>
        public DoubleElectricalProperty ZPE
        {
            get { return zPEProperty; }
        }

        #endregion

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value><c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
        public bool IsSynchronized
        {
            get { return true; }
        }

        /// <summary>
        /// Gets or sets the parent manager.
        /// </summary>
        /// <value>The parent manager.</value>
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get { return parentManager; }
            set { parentManager = value; }
        }

        /// <summary>
        /// Gets the synchronized electrical properties.
        /// </summary>
        /// <value>The synchronized electrical properties.</value>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get { return synchronizedElectricalProperties; }
        }

        /// <summary>
        /// Gets the synchronized non electrical properties.
        /// </summary>
        /// <value>The synchronized non electrical properties.</value>
        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            // No non-electrical property is synchronized; callers get null here, not an empty
            // collection.
            get { return null; }
        }

        /// <summary>
        /// Gets the default Vr.
        /// </summary>
        public static double GetDefaultVr
        {
            get
            {
                // -1 marks the cached value as not yet loaded, so the resource lookup runs on the
                // first call only. If the loaded value were itself negative, the lookup would run
                // again on every call.
                if (defaultVr < 0)
                {
                    defaultVr = new VoltageElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Vr", typeof(LVNetworkFeeder), null, "Vr").Value;
                }

                return defaultVr;
            }
        }

        /// <summary>
        /// Gets the list of Vr values.
        /// </summary>
        /// <value>
        /// The list of Vr values.
        /// </value>
        public static List<double> GetVrList
        {
            get
            {
                // A new list is built on each call, so callers may change it without affecting
                // later results. The order follows the key order of the ValueList.
                var vrList = new List<double>();
                var defaultValue = new VoltageElectricalProperty(ElectricalEquipmentResources.Instance, "EC.CMP.ATT.Vr", typeof(LVNetworkFeeder), null, "Vr");
                foreach (var voltage in defaultValue.ValueList.Keys)
                {
                    vrList.Add(voltage);
                }
                return vrList;
            }
        }

        /// <summary>
        /// Exploitation mode identifier for the exploitation mode of the installation that owners this synchronized element.
        /// </summary>
        public Guid ExploitationModeIdentifier
        {
            get
            {
                // Guid.Empty is returned for every instance, so this element is not tied to a
                // particular exploitation mode.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Builds the synchronizable properties.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // Only TypeOf and VoltageDropPercentage are shared with linked components. The
            // dictionary is keyed by property Key, so adding two properties with the same key
            // would throw.
            synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
            synchronizedElectricalProperties.Add(typeOfProperty.Key, typeOfProperty);
            synchronizedElectricalProperties.Add(voltageDropPercentageProperty.Key, voltageDropPercentageProperty);
        }

        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            typeOfProperty = new StringCollectionElectricalProperty(resources, "EC.LVNF.ATT.TypeOf", GetType(), this, "TypeOf");
            // Ir and Ik3max are assigned through the base-class setters, because NetworkFeeder
            // owns those fields.
            Ir = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Ir", GetType(), this, "Ir");
            ik1minProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Ik1min", GetType(), this, "Ik1min");
            ifProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.If", GetType(), this, "If");
            if2minProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.If2min", GetType(), this, "If2min");
            neutralDistributedProperty = new BooleanElectricalProperty(resources, "EC.LVNF.ATT.NeutralDistributed", GetType(), this, "NeutralDistributed");
            exposedConductivePartsProperty = new StringCollectionElectricalProperty(resources, "EC.LVNF.ATT.ExposedConductivePartsTypeOf", GetType(), this, "ExposedConductiveParts");
            isEquipotentialBondingProperty = new BooleanElectricalProperty(resources, "EC.LVNF.ATT.IsEquipotentialBonding", GetType(), this, "IsEquipotentialBonding");
            raProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Ra", GetType(), this, "Ra");
            rbProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Rb", GetType(), this, "Rb");
            zxProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Zx", GetType(), this, "Zx");
            voltageDropPercentageProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.VoltageDropPercentage", GetType(), this, "VoltageDropPercentage");
            rPhProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.RPh", GetType(), this, "RPh");
            xPhProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.XPh", GetType(), this, "XPh");
            zPhProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.ZPh", GetType(), this, "ZPh");
            rNProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.RN", GetType(), this, "RN");
            xNProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.XN", GetType(), this, "XN");
            zNProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.ZN", GetType(), this, "ZN");
            rPEProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.RPE", GetType(), this, "RPE");
            xPEProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.XPE", GetType(), this, "XPE");
            zPEProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.ZPE", GetType(), this, "ZPE");
            cablesNeutralPhaseCsaRequestedProperty = new StringCollectionElectricalProperty(resources, "EC.LVNF.ATT.CablesNeutralPhaseCSARequested", GetType(), this, "CablesNeutralPhaseCsaRequested");
            // Ik3min is created through a helper so that the compatibility upgrade can rebuild it
            // with the same resource key.
            InitializeIk3MinProperty(resources);
            Ik3max = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Ik3max", GetType(), this, "Ik3max");
            // The property name passed here is "CosphiShortCircuit", which differs in case from
            // the public property CosPhiShortCircuit.
            cosPhiShortCircuitProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.CosPhiShortCircuit", GetType(), this, "CosphiShortCircuit"); 
        }

        /// <summary>
        /// Set value for IkMin property
        /// </summary>
        /// <param name="resources">Singleton pattern for resources</param>
        private void InitializeIk3MinProperty(AbstractAssemblyResources resources)
        {
            Ik3min = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.Ik3min", GetType(), this, "Ik3min");
        }

        #region Modification method for compatibility

        /// <summary>
        /// Update Ik3min for KernelProjectDevVersion0X21
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X21Compatibity()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            // Replaces Ik3min with a freshly built property, discarding whatever instance was held
            // before.
            InitializeIk3MinProperty(resources);
        }

        /// <summary>
        /// Lvlv, in case of transformer &lt; 1 125 kVA source, for ik3max and if values should display message
        /// </summary>
        /// <param name="lvlvNetwork">lvlvnetwork</param>
        /// <param name="componentName">The Name of the component.</param>
        public void ModifyForKernelProjectDevVersion0X93Compatibity(ElectricalComponent lvlvNetwork, string componentName)
        {
            // Only NeutralDistributed feeders are checked. If the maximum three-phase current is
            // below the setting scaled by cmax/cmin, fixed values are written onto lvlvNetwork and
            // a warning is raised. For example, with cmax 1.1, cmin 0.95 and If 1000, the
            // threshold is about 1157.9.
            double cmin = ElectricalResourcesFactory.Instance.RetrieveCminValue();
            double cmax = ElectricalResourcesFactory.Instance.RetrieveCmaxValue();

            if (NeutralDistributed.Value)
            {
                var Ikcomp = cmax * this.If.Value / cmin;

                // lvlvNetwork must be an LVNetworkFeeder; the casts below throw
                // InvalidCastException for any other component.
                if (this.Ik3max.Value < Ikcomp)
                {
                    ((LVNetworkFeeder)lvlvNetwork).Ik1min.Value = 16000;
                    ((LVNetworkFeeder)lvlvNetwork).If.Value = 17200;
                    ((LVNetworkFeeder)lvlvNetwork).Ik3max.Value = 20000;
                    IMessageLocalizer resourceDictionary = ElectricalEquipmentResources.Instance.Dictionary;
                    MessagesNotifier.Instance.Notify(MessageBehavior.Warning, new LocalizedMessage("Message.LVNetworkFeeder.LVLVNetworkChanged", resourceDictionary, ElectricalPropertyBuilder.Build(componentName)));
                }
            }
        }

        /// <summary>
        /// Update VoltageDropPercentage for KernelProjectDevVersion0X30Compatibitys
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X30Compatibity()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            // Only projects saved without this property get it; an existing value is kept. New
            // instances start at a 0 % drop.
            if (this.voltageDropPercentageProperty == null)
            {
                this.voltageDropPercentageProperty = new DoubleElectricalProperty(resources, "EC.LVNF.ATT.VoltageDropPercentage", GetType(), this, "VoltageDropPercentage");
                this.voltageDropPercentageProperty.Value = 0;
            }
        }

        #endregion
    }
}
