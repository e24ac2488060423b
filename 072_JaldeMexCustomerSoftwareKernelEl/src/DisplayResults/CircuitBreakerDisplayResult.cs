/*
 * Holds the values a circuit breaker result shows on a form, each wrapped in an electrical
 * property object: ratings, breaking capacities, trip settings, the Ib, Ief and Ik values, and
 * descriptive text. The constructor first calls BuildProperties, which creates the property
 * objects. Each one is tied to a resource key in DisplayResultResources.Instance, to the runtime
 * type, to this instance and to a name. The constructor then calls the inherited InitInputMode.
 * Trip settings, the withdrawable and motor flags, standard type and the two implementation
 * properties are switched to performance input mode, while the others keep the mode their
 * constructor gives them. The base factory hook is overridden so the exploitation-mode companion
 * is the circuit-breaker one.
 */
using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using ElectricalProperties = JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// Every wrapped value sits in a private field behind a property with a public getter and
    /// setter, so callers can replace the object BuildProperties created, and no setter checks for
    /// null.
    /// </summary>
    public class CircuitBreakerDisplayResult : DisplayResult
    {
        string sizingWithNbR2;
        /// <summary>
        /// Backing fields for the form properties below. Most are assigned in BuildProperties and
        /// afterwards change only through their matching setters.
        /// </summary>
        StringElectricalProperty breakerRangeName;
        StringElectricalProperty breakerDesignation;
        DoubleElectricalProperty breakerRating;
        DoubleElectricalProperty breakingCapacity;
        DoubleElectricalProperty onePoleBreakingCapacityTns;
        DoubleElectricalProperty onePoleBreakingCapacityIT;
        DoubleElectricalProperty enhancedBreakingCapacity;
        DoubleElectricalProperty iCr;
        DoubleElectricalProperty iLr;
        DoubleElectricalProperty tCr;
        DoubleElectricalProperty tLr;
        DoubleElectricalProperty iI;
        DoubleElectricalProperty tI;
        DoubleElectricalProperty ib;
        StringElectricalProperty polarity;
        StringElectricalProperty protectionDesignation;
        StringElectricalProperty protectionRangeName;
        StringCollectionElectricalProperty standardTypeOf;
        DoubleElectricalProperty protectionRating;
        StringCollectionElectricalProperty coordinationTypeOfProperty;
        /// <summary>
        /// Declared as StringElectricalProperty, but BuildProperties stores a
        /// StringCollectionElectricalProperty here and in the next field. This only compiles
        /// because that type derives from StringElectricalProperty.
        /// </summary>
        StringElectricalProperty contactorImplementation;
        StringElectricalProperty upstreamProtectionImplementation;
        DoubleElectricalProperty ief;
        DoubleElectricalProperty ik1Max;
        DoubleElectricalProperty ik2Max;
        DoubleElectricalProperty ik3Max;
        DoubleElectricalProperty ik1Min;
        DoubleElectricalProperty ik2Min;

        #region Form Properties

        /// <summary>
        ///     Should we display OutgoingWithNbR2 in the Service Entry tab 
        /// </summary>
        public string SizingWithNbR2 { get; set; }

        /// <summary>
        ///     Breaker range name - displayed as zero width and height string by default
        /// </summary>
        public StringElectricalProperty BreakerRangeName
        {
            get { return breakerRangeName; }
            set { breakerRangeName = value; }
        }

        public DoubleElectricalProperty Ib
        {
            get { return ib; }
            set { ib = value; }
        }

        /// <summary>
        /// Ief and the five Ik properties below carry the NotResetBySetNoResults marker. Ib and the
        /// trip settings do not.
        /// </summary>
        [NotResetBySetNoResults]
        public DoubleElectricalProperty Ief
        {
            get { return ief; }
            set { ief = value; }
        }

        [NotResetBySetNoResults]
        public DoubleElectricalProperty Ik3Max
        {
            get { return ik3Max; }
            set { ik3Max = value; }
        }

        [NotResetBySetNoResults]
        public DoubleElectricalProperty Ik1Max
        {
            get { return ik1Max; }
            set { ik1Max = value; }
        }

        [NotResetBySetNoResults]
        public DoubleElectricalProperty Ik2Max
        {
            get { return ik2Max; }
            set { ik2Max = value; }
        }

        [NotResetBySetNoResults]
        public DoubleElectricalProperty Ik1Min
        {
            get { return ik1Min; }
            set { ik1Min = value; }
        }

        [NotResetBySetNoResults]
        public DoubleElectricalProperty Ik2Min
        {
            get { return ik2Min; }
            set { ik2Min = value; }
        }

        // phase trip settings
        public DoubleElectricalProperty ICr
        {
            // ICr, TCr, Ii and Ti are the phase trip settings. BuildProperties puts each one in
            // performance input mode right after creating it.
            get { return iCr; }
            set { iCr = value; }
        }

        public DoubleElectricalProperty TCr
        {
            get { return tCr; }
            set { tCr = value; }
        }

        public DoubleElectricalProperty Ii
        {
            get { return iI; }
            set { iI = value; }
        }

        public DoubleElectricalProperty Ti
        {
            get { return tI; }
            set { tI = value; }
        }

        /// <summary>
        /// The three factor values are plain strings, not property objects. Their field
        /// initializers run before the constructor body, so they read as empty strings unless a
        /// caller assigns something else, null included.
        /// </summary>
        public string IrFactor
        {
            get { return _irFactor; }
            set { _irFactor = value; }
        }

        public string IsdFactor
        {
            get { return _isdFactor; }
            set { _isdFactor = value; }
        }

        public string IiFactor
        {
            get { return _iiFactor; }
            set { _iiFactor = value; }
        }

        // earth leakage trip settings
        public DoubleElectricalProperty ILr
        {
            // ILr and TLr are the earth leakage counterparts of the phase settings, and they are
            // also put in performance mode in BuildProperties.
            get { return iLr; }
            set { iLr = value; }
        }

        public DoubleElectricalProperty TLr
        {
            get { return tLr; }
            set { tLr = value; }
        }

        /// <summary>
        ///     Protection Range Name - displayed as zero width and height string by default
        /// </summary>
        public StringElectricalProperty ProtectionRangeName
        {
            get
            {
                return protectionRangeName;
            }
            set
            {
                protectionRangeName = value;
            }
        }

        /// <summary>
        ///     Standard Type of - could be empty or one to many. Empty string if empty
        /// </summary>
        public StringCollectionElectricalProperty StandardTypeOf
        {
            // Returns the collection property that BuildProperties creates and then switches to
            // performance mode through this same getter. If it is replaced later, the new object
            // keeps whatever mode it already had.
            get
            {
                return standardTypeOf;
            }
            set
            {
                standardTypeOf = value;
            }
        }


        /// <summary>
        ///     protection designation- displayed as zero width and height string by default
        /// </summary>
        public StringElectricalProperty ProtectionDesignation
        {
            get { return protectionDesignation; }
            set { protectionDesignation = value; }
        }

        /// <summary>
        ///  Description - displayed as zero width and height string by default
        /// </summary>
        public StringElectricalProperty BreakerDesignation
        {
            get { return breakerDesignation; }
            set { breakerDesignation = value; }
        }

        /// <summary>
        ///     Protection Rating - displayed as zero by default
        /// </summary>
        public DoubleElectricalProperty ProtectionRating
        {
            get { return protectionRating; }
            set { protectionRating = value; }
        }

        /// <summary>
        ///     Breaker Rating - displayed as zero by default
        /// </summary>
        public DoubleElectricalProperty BreakerRating
        {
            get { return breakerRating; }
            set { breakerRating = value; }
        }

        /// <summary>
        ///     Polarity - displayed as zero width and height string by default
        /// </summary>
        public StringElectricalProperty Polarity
        {
            get { return polarity; }
            set { polarity = value; }
        }

        /// <summary>
        ///     One pole breaking capacity Tns - displayed as zero by default
        /// </summary>
        public DoubleElectricalProperty OnePoleBreakingCapacityTns
        {
            get { return onePoleBreakingCapacityTns; }
            set { onePoleBreakingCapacityTns = value; }
        }

        /// <summary>
        ///     One pole breaking capacity IT - displayed as zero by default
        /// </summary>
        public DoubleElectricalProperty OnePoleBreakingCapacityIT
        {
            get { return onePoleBreakingCapacityIT; }
            set { onePoleBreakingCapacityIT = value; }
        }

        /// <summary>
        ///     Breaking capacity - displayed as zero by default
        /// </summary>
        public DoubleElectricalProperty BreakingCapacity
        {
            get { return breakingCapacity; }
            set { breakingCapacity = value; }
        }

        /// <summary>
        ///     Enhanced Breaking capacity - displayed as zero by default
        /// </summary>
        public DoubleElectricalProperty EnhancedBreakingCapacity
        {
            get { return enhancedBreakingCapacity; }
            set { enhancedBreakingCapacity = value; }
        }

        /// <summary>
        ///     Is withdrawable - displayed as false by default
        /// </summary>
        public BooleanElectricalProperty IsWithdrawable { get; set; }

        /// <summary>
        ///     Has a motor mechanism - displayed as false by default
        /// </summary>
        public BooleanElectricalProperty HasMotorMechanism { get; set; }

        /// <summary>
        ///  Contactor Implementation
        /// </summary>
        public StringElectricalProperty ContactorImplementation
        {
            // IsContactorSeparated reads this getter on every call, so assigning a different
            // object here changes that flag's answer too.
            get
            {
                return contactorImplementation;
            }
            set
            {
                contactorImplementation = value;
            }
        }

        /// <summary>
        ///  Upstream Device Implementation
        /// </summary>
        public StringElectricalProperty UpstreamProtectionImplementation
        {
            // IsUpstreamProtectionSeparated depends on this getter in the same way, and
            // BuildProperties reaches it to set performance mode.
            get
            {
                return upstreamProtectionImplementation;
            }
            set
            {
                upstreamProtectionImplementation = value;
            }
        }

        /// <summary>
        /// True when the upstream protection implementation is not applicable. Being a computed
        /// getter, it re-reads IsApplicable each time. A null assigned through the setter makes it
        /// throw NullReferenceException.
        /// </summary>
        public bool IsUpstreamProtectionSeparated { get { return !UpstreamProtectionImplementation.IsApplicable; } }

        /// <summary>
        /// Same pattern for the contactor: separated means its implementation property reports not
        /// applicable. It needs a non-null ContactorImplementation.
        /// </summary>
        public bool IsContactorSeparated { get { return !ContactorImplementation.IsApplicable; } }

        #endregion

        /// <summary>
        /// Kept apart from the other fields, but initialized before the constructor body runs, so
        /// the factor getters never see an unset field on a new instance.
        /// </summary>
        string _irFactor = string.Empty;
        string _isdFactor = string.Empty;
        string _iiFactor = string.Empty;

        /// <summary>
        /// The call order matters: property objects must exist before anything dereferences them.
        /// The two separated flags and the InputMode assignments at the end of BuildProperties do
        /// so without null checks.
        /// </summary>
        public CircuitBreakerDisplayResult()
        {
            BuildProperties();

            // Defined outside this class and called only after BuildProperties, so every object
            // BuildProperties creates already exists when it runs.
            InitInputMode();
        }

        /// <summary>
        /// Override of the base factory, so a circuit breaker result gets a circuit-breaker
        /// exploitation-mode companion. Each call returns a new instance.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeCircuitBreakerDisplayResult();
        }

        void BuildProperties()
        {
            // One shared resource holder feeds every property. The second constructor argument of
            // each property is a key looked up in it.
            AbstractAssemblyResources resources = DisplayResultResources.Instance;
            
            // Each constructor gets the resources, a key, GetType(), this instance as owner and a
            // name string. GetType() returns the runtime type, so a derived class passes its own
            // type. The name string does not always match the C# property name, for example
            // ProtectionDescription for ProtectionDesignation, so search by both when tracing a
            // value.
            breakerRangeName = new StringElectricalProperty(resources, "ES.DPS.CB.BreakerRangeName", GetType(), this, "BreakerRangeName");
            standardTypeOf = new StringCollectionElectricalProperty(resources, "ES.DPS.CB.StandardTypeOf", GetType(), this, "StandardTypeOf");
            protectionDesignation = new StringElectricalProperty(resources, "ES.DPS.CB.ProtectionDescription", GetType(), this, "ProtectionDescription");
            breakerDesignation = new StringElectricalProperty(resources, "ES.DPS.CB.BreakerDescription", GetType(), this, "BreakerDescription");
            breakerRating = new DoubleElectricalProperty(resources, "ES.DPS.CB.BreakerRating", GetType(), this, "BreakerRating");
            protectionRating = new DoubleElectricalProperty(resources, "ES.DPS.CB.ProtectionRating", GetType(), this, "ProtectionRating");
            breakingCapacity = new DoubleElectricalProperty(resources, "ES.DPS.CB.BreakingCapacity", GetType(), this, "BreakingCapacity");

            // The two one-pole capacities and the enhanced capacity are built like the other
            // capacities, and their input mode is left as constructed.
            onePoleBreakingCapacityTns = new DoubleElectricalProperty(resources, "ES.DPS.CB.OnePoleBreakingCapacityTns", GetType(), this, "OnePoleBreakingCapacityTns");
            onePoleBreakingCapacityIT = new DoubleElectricalProperty(resources, "ES.DPS.CB.OnePoleBreakingCapacityIT", GetType(), this, "OnePoleBreakingCapacityIT");
            enhancedBreakingCapacity = new DoubleElectricalProperty(resources, "ES.DPS.CB.EnhancedBreakingCapacity", GetType(), this, "BreakingCapacity");

            polarity = new StringElectricalProperty(resources, "ES.DPS.CB.Polarity", GetType(), this, "Polarity");
            // IsWithdrawable and HasMotorMechanism are auto-properties, so they are assigned
            // through their setters. Their input mode is set near the end of this method.
            IsWithdrawable = new BooleanElectricalProperty(resources, "ES.DPS.CB.IsWithdrawable", GetType(), this, "IsWithdrawable");
            HasMotorMechanism = new BooleanElectricalProperty(resources, "ES.DPS.CB.HasMotorMechanism", GetType(), this, "HasMotorMechanism");

            // Protection setting
            iCr = new DoubleElectricalProperty(resources, "ES.DPS.CB.ICr", GetType(), this, "ICr");
            // Each trip setting is switched to performance mode directly after its creation.
            // Moving this assignment above the constructor call would dereference a null field.
            iCr.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            iLr = new DoubleElectricalProperty(resources, "ES.DPS.CB.ILr", GetType(), this, "ILr");
            iLr.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            tCr = new DoubleElectricalProperty(resources, "ES.DPS.CB.TCr", GetType(), this, "TCr");
            tCr.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            tLr = new DoubleElectricalProperty(resources, "ES.DPS.CB.TLr", GetType(), this, "TLr");
            tLr.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            iI = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ii", GetType(), this, "Ii");
            iI.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            tI = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ti", GetType(), this, "Ti");
            tI.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            // Ib, Ief and the Ik properties below get no InputMode assignment in this method.
            ib = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ib", GetType(), this, "IfCurrent");
            ief = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ief", GetType(), this, "Ief");

            ik1Max = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ik1max", GetType(), this, "Ik1Max");
            ik2Max = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ik2max", GetType(), this, "Ik2Max");
            ik3Max = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ik3max", GetType(), this, "Ik3Max");

            ik1Min = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ik1min", GetType(), this, "Ik1Min");
            ik2Min = new DoubleElectricalProperty(resources, "ES.DPS.CB.Ik2min", GetType(), this, "Ik2Min");

            // The only key here from the EC.ASMFB.ATT family; all others use ES.DPS.CB. This
            // property's input mode is not changed here.
            coordinationTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.ASMFB.ATT.CoordinationTypeOf", GetType(), this, "CoordinationTypeOf");
            // Collection objects are created for both implementation properties, even though their
            // fields are typed as single-string properties.
            upstreamProtectionImplementation = new StringCollectionElectricalProperty(resources, "ES.DPS.CB.UpstreamProtectionImplementation", GetType(), this, "UpstreamProtectionImplementation");
            contactorImplementation = new StringCollectionElectricalProperty(resources, "ES.DPS.CB.ContactorImplementation", GetType(), this, "ContactorImplementation");

            // The public SizingWithNbR2 auto-property starts as an empty string.
            SizingWithNbR2 = string.Empty;

            // These assignments use the public getters, which at this point return the objects
            // created above. They must stay after those constructor calls.
            IsWithdrawable.InputMode = ElectricalProperties.InputMode.PerformanceMode;
            HasMotorMechanism.InputMode = ElectricalProperties.InputMode.PerformanceMode;

            // Standard type and the two implementation properties join the trip settings in
            // performance mode. Coordination type, ratings, capacities and currents do not.
            StandardTypeOf.InputMode = ElectricalProperties.InputMode.PerformanceMode;
            UpstreamProtectionImplementation.InputMode = ElectricalProperties.InputMode.PerformanceMode;
            ContactorImplementation.InputMode = ElectricalProperties.InputMode.PerformanceMode;
        }

        /// <summary>
        ///     CoordinationTypeof - could be empty or one to many. Empty string if empty
        /// </summary>
        public StringCollectionElectricalProperty CoordinationTypeOf
        {
            // Returns the collection property built from the EC.ASMFB.ATT key. As with the other
            // setters, assigning here replaces the object without touching its input mode.
            get { return coordinationTypeOfProperty; }
            set { coordinationTypeOfProperty = value; }
        }

        /// <summary>
        /// Auto-property that defaults to false. Nothing in this class sets or reads it.
        /// </summary>
        public bool Nbr2IsApplicable { get; set; }
    }
}
