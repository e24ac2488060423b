namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;

    using CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using CustomerSoftware.Kernel.ElectricalEquipment.Events;
    using CustomerSoftware.Kernel.ElectricalEquipment.Neutral;
    using CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using CustomerSoftware.Kernel.ElectricalResources;
    using CustomerSoftware.Kernel.ElectricalResources.Neutral;

    /// <summary>
    /// Class defining a Low voltage busbar trunking
    /// </summary>
    [Serializable]
    public class Bts : DistributedConstant, ISynchronizedElectricalComponent, IIdentifiable
    {
        #region Fields
        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.FeedersDistribution
        /// </summary>
        private StringCollectionElectricalProperty feedersDistribution;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.AllowedRanges.
        /// </summary>
        private StringCollectionElectricalProperty allowedRanges;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.PowerSupplyLocation
        /// </summary>
        private StringCollectionElectricalProperty powerSupplyLocation;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.ApplicationTypeOf
        /// </summary>
        private StringCollectionElectricalProperty applicationTypeOfProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.FixingDistance
        /// </summary>
        private StringCollectionElectricalProperty fixingDistanceProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.Installation
        /// </summary>
        private StringCollectionElectricalProperty installationProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.IP
        /// </summary>
        private StringCollectionElectricalProperty ipProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.K1
        /// </summary>
        private DoubleElectricalProperty k1Property;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.K2
        /// </summary>
        private DoubleElectricalProperty k2Property;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.LightsSupport
        /// </summary>
        private BooleanElectricalProperty lightsSupportProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.PeTypeOf
        /// </summary>
        private StringCollectionElectricalProperty peTypeOfProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.Range
        /// </summary>
        private StringCollectionElectricalProperty rangeProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.AmbientTemperatureAir
        /// </summary>
        private DoubleElectricalProperty ambientTemperatureAirProperty;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.CoordinationWithCircuitBreaker
        /// </summary>
        private BooleanElectricalProperty coordinationWithCircuitBreaker;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.RequestedIP
        /// </summary>
        private StringCollectionElectricalProperty requestedIP;

        /// <summary>
        /// Electrical property corresponding to property EC.BTS.ATT.RequestedIk
        /// </summary>
        private StringCollectionElectricalProperty requestedIk;
        
        /// <summary>
        /// Object managing the synchronized property.
        /// </summary>
        private ISynchronizedElectricalComponentManager parentManager;

        /// <summary>
        /// Collection of the synchronized electrical properties.
        /// </summary>
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        /// <summary>
        /// Collection of the synchronized non electrical properties.
        /// </summary>
        private Collection<string> synchronizedNonElectricalProperties;

        #endregion
        #region Construction

        /// <summary>
        /// Initializes a new instance of the <see cref="Bts"/> 
        /// class. Set protected for respect of neutral pattern:
        /// use abstract factory to instantiate objects.
        /// </summary>
        protected internal Bts()
        {
            // Impedance values are required for every busbar trunking; this flag is set before the
            // synchronized properties are built so that the base constant sees it from the first
            // use.
            ImpedanceNeeded = true;

            // The synchronized sets are filled from properties of the base class, so they must
            // exist before this call; the properties built in BuildCommonProperties are not part
            // of them.
            BuildSynchronizableProperties();
        }

        #endregion
        #region Accessors

        /// <summary>
        /// Gets  the <see cref="ElectricalProperty"/>
        /// PowerSupplyLocation: The busbar trunking, used to power around the busbar trunking.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty PowerSupplyLocation
        {
            get
            {
                return powerSupplyLocation;
            }
        }

        /// <summary>
        /// Gets  the <see cref="ElectricalProperty"/>
        /// RequestedIp: Curve Ip for coordination with circuit breaker.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty RequestedIp
        {
            get
            {
                return requestedIP;
            }
        }

        /// <summary>
        /// Gets the <see cref="ElectricalProperty"/>
        /// RequestedIk: Curve Ik for coordination with circuit breaker.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty RequestedIk
        {
            get
            {
                return requestedIk;
            }
        }

        /// <summary>
        /// Gets the <see cref="ElectricalProperty"/>
        /// FeedersDistribution: Specify whether the application is distribution trunking or feeder trunking.
        /// </summary>
        [PastedProperty]
        public StringCollectionElectricalProperty FeedersDistribution
        {
            get
            {
                return feedersDistribution;
            }
        }

        /// <summary>
        /// Gets the <see cref="ElectricalProperty"/>
        /// AmbientTemperatureAir: Ambiant temperature around the busbar trunking.
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty AmbientTemperatureAir
        {
            get
            {
                return ambientTemperatureAirProperty;
            }
        }

        /// <summary>
        /// Gets the <see cref="ElectricalProperty"/>
        /// IP: Busbar trunking protection index
        /// </summary>
        public StringCollectionElectricalProperty IP
        {
            get
            {
                return ipProperty;
            }
        }
        
        /// <summary>
        /// Gets the <see cref="ElectricalProperty"/>
        ///  AllowedRanges: allowed ranges in the project.
        /// </summary>
        public StringCollectionElectricalProperty AllowedRanges
        {
            get
            {
                return allowedRanges;
            }
        }

        /// <summary>
        /// Gets the  the <see cref="ElectricalProperty"/>
        /// Range: Busbar trunking range
        /// </summary>
        public StringCollectionElectricalProperty Range
        {
            get
            {
                return rangeProperty;
            }
        }

        /// <summary>
        /// Gets the the <see cref="ElectricalProperty"/>
        /// ApplicationTypeOf: Type of application.
        /// </summary>
        public StringCollectionElectricalProperty ApplicationTypeOf
        {
            get
            {
                return applicationTypeOfProperty;
            }
        }

        /// <summary>
        /// Gets the  the <see cref="ElectricalProperty"/>
        /// FixingDistance: Distance between fixings.
        /// </summary>
        public StringCollectionElectricalProperty FixingDistance
        {
            get
            {
                return fixingDistanceProperty;
            }
        }

        /// <summary>
        /// Gets the  the <see cref="ElectricalProperty"/>
        /// LightsSupport: Presence of lights support.
        /// </summary>
        public BooleanElectricalProperty LightsSupport
        {
            get
            {
                return lightsSupportProperty;
            }
        }

        /// <summary>
        /// Gets the the <see cref="ElectricalProperty"/>
        /// TypePE: Type of Earthing Conductor.
        /// </summary>
        public StringCollectionElectricalProperty PETypeOf
        {
            get
            {
                return peTypeOfProperty;
            }
        }

        /// <summary>
        /// Gets the  the <see cref="ElectricalProperty"/>
        /// TypeInstallation: Method of Installation.
        /// </summary>
        public StringCollectionElectricalProperty Installation
        {
            get
            {
                return installationProperty;
            }
        }

        /// <summary>
        /// Gets the  the <see cref="ElectricalProperty"/>
        /// K1: K1.
        /// </summary>
        public DoubleElectricalProperty K1
        {
            get
            {
                return k1Property;
            }
        }

        /// <summary>
        /// Gets the  the <see cref="ElectricalProperty"/>
        /// K2: K2.
        /// </summary>
        public DoubleElectricalProperty K2
        {
            get
            {
                return k2Property;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is distribution.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is distribution; otherwise, <c>false</c>.
        /// </value>
        public bool IsDistribution
        {
            get
            {
                // Both the combined feeders-and-distribution type and the pure distribution type
                // count as distribution; the comparison is by enum name, so renaming either enum
                // member changes the result for saved values.
                return
                    (ApplicationTypeOf.Value.ToString() == BtsApplicationTypeOf.FeedersDistribution.ToString())
                    ||
                    (ApplicationTypeOf.Value.ToString() == BtsApplicationTypeOf.Distribution.ToString());
            }
        }

        /// <summary>
        /// Gets the <see cref="ElectricalProperty"/>
        ///  CoordinationWithCircuitBreaker: indicates whether coordination with circuit breaker 
        ///  protection is performed
        /// </summary>
        [PastedProperty]
        public BooleanElectricalProperty CoordinationWithCircuitBreaker
        {
            get { return coordinationWithCircuitBreaker; }

            set { coordinationWithCircuitBreaker = value; }
        }

        #endregion

        #region DistributedConstant methods

        /// <summary>
        /// Creates the properties that are common to all bts.
        /// </summary>
        protected void BuildCommonProperties()
        {
            ElectricalEquipmentResources resources = ElectricalEquipmentResources.Instance;
            
            this.ipProperty = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.IP", GetType(), this, "IP");

            this.rangeProperty = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.Range", GetType(), this, "Range");

            this.applicationTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.ApplicationTypeOf", GetType(), this, "ApplicationTypeOf");

            this.fixingDistanceProperty = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.FixingDistance", GetType(), this, "FixingDistance");

            this.lightsSupportProperty = new BooleanElectricalProperty(resources, "EC.BTS.ATT.LightsSupport", GetType(), this, "LightsSupport");

            this.peTypeOfProperty = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.PeTypeOf", GetType(), this, "PETypeOf");

            this.installationProperty = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.Installation", GetType(), this, "Installation");

            this.k1Property = new DoubleElectricalProperty(resources, "EC.BTS.ATT.K1", GetType(), this, "K1");

            this.k2Property = new DoubleElectricalProperty(resources, "EC.BTS.ATT.K2", GetType(), this, "K2");

            this.coordinationWithCircuitBreaker = new BooleanElectricalProperty(resources, "EC.BTS.ATT.CoordinationWithCircuitBreaker", GetType(), this, "CoordinationWithCircuitBreaker");
               
            this.requestedIk = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.RequestedIk", GetType(), this, "RequestedIk");

            this.requestedIP = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.RequestedIP", GetType(), this, "RequestedIP");

            this.powerSupplyLocation = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.PowerSupplyLocation", GetType(), this, "PowerSupplyLocation");
                        
            this.feedersDistribution = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.FeedersDistribution", GetType(), this, "FeedersDistribution");
            
            this.ambientTemperatureAirProperty = new DoubleElectricalProperty(resources, "EC.BTS.ATT.AmbientTemperatureAir", GetType(), this, "AmbientTemperatureAir");

            this.allowedRanges = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.AllowedRanges", GetType(), this, "AllowedRanges");
        }
        
        /// <summary>
        /// Sets the coherence mode.
        /// </summary>
        /// <param name="coherenceMode">Coherence mode to set.</param>
        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Enum.Parse throws for a name that is not a BtsCoherenceMode member, so the caller
            // must pass an exact, case-sensitive member name.
            BtsCoherenceMode mode = (BtsCoherenceMode)Enum.Parse(typeof(BtsCoherenceMode), coherenceMode);

            // Polarity is made selectable for every mode; the BySize branch below then overrides
            // it to calculable.
            Polarity.InputMode = InputMode.Selectable;
            Polarity.IsAutomaticallyLockedBySetDisplayValue = true;

            // Only BySize assigns input modes to the remaining properties and wires the
            // recalculation handlers; any other mode leaves them as the base class set them.
            if (mode == BtsCoherenceMode.BySize)
            {
                // Vr, Ir and cos phi are entered by the user, while Sr, Pr and Qr are derived from
                // them by the handlers below.
                Vr.InputMode = InputMode.Seizable;
                Ir.InputMode = InputMode.Seizable;
                CosPhiRated.InputMode = InputMode.Seizable;
                Sr.InputMode = InputMode.Calculable;
                Pr.InputMode = InputMode.Calculable;
                Qr.InputMode = InputMode.Calculable;
                Thdi3.InputMode = InputMode.Seizable;
                AmbientTemperatureAir.InputMode = InputMode.Seizable;
                // R1 and X1 are entered and Z1 is derived from them; R1/X1 is derived in turn from
                // the calculated impedance.
                Z1.InputMode = InputMode.Calculable;
                R1.InputMode = InputMode.Seizable;
                X1.InputMode = InputMode.Seizable;
                R1DividedByX1.InputMode = InputMode.Calculable;
                AmbientTemperatureAir.InputMode = InputMode.Seizable;
                Polarity.InputMode = InputMode.Calculable;
                SystemEarthingArrangement.InputMode = InputMode.Calculable;
                ProtectionHTTypeOf.InputMode = InputMode.Seizable;
                ProtectionHTTime.InputMode = InputMode.Seizable;
                Length.InputMode = InputMode.Seizable;
                KUser.InputMode = InputMode.Seizable;
                DeltaUMax.InputMode = InputMode.Seizable;

                Length.InputMode = InputMode.Seizable;
                ApplicationTypeOf.InputMode = InputMode.Seizable;
                ApplicationTypeOf.InputMode = InputMode.Seizable;
                Range.InputMode = InputMode.Calculable;
                Installation.InputMode = InputMode.Seizable;
                FixingDistance.InputMode = InputMode.Seizable;
                LightsSupport.InputMode = InputMode.Seizable;
                IP.InputMode = InputMode.Seizable;
                this.peTypeOfProperty.InputMode = InputMode.Seizable;
                this.k1Property.InputMode = InputMode.Seizable;
                this.k2Property.InputMode = InputMode.Seizable;

	            // ValueChanged fires after Polarity has changed, so the THDI3 applicability is
	            // worked out from the new polarity.
	            this.Polarity.ValueChanged += UpdateThdi3Applicability;
	            // Sr depends on Vr, Ir, cos phi and polarity, so a change to any of them triggers
	            // the Sr recalculation.
	            this.Polarity.ValueChanging += CalculateSrFromVI;
	            this.Vr.ValueChanging += CalculateSrFromVI;
	            this.Ir.ValueChanging += CalculateSrFromVI;
	            this.CosPhiRated.ValueChanging += CalculateSrFromVI;

            	// This subscribes CalculateR1DividedByX1 to Z1.ValueChanging once here and again
            	// on the last line of this block, so it runs twice per Z1 change.
            	SubscribeToRXZValueChanging();

				// The handlers form a chain: a change to Sr recalculates Pr, and a change to Pr
				// recalculates Qr, so one input edit cascades through all three power values.
				this.Sr.ValueChanging += CalculatePrFromVICosPhi;
				this.Pr.ValueChanging += CalculateQrFromVICosPhi;
				this.Z1.ValueChanging += CalculateR1DividedByX1;
            }
        }

		/// <summary>
		/// Subscribes to RXZ values changing.
		/// </summary>
		private void SubscribeToRXZValueChanging()
		{
		    // Either R1 or X1 changing recalculates Z1, whose own change then recalculates R1/X1.
		    R1.ValueChanging += CalculateZ1;
		    X1.ValueChanging += CalculateZ1;
		    Z1.ValueChanging += CalculateR1DividedByX1;
		}

		/// <summary>
		/// Updates the THDI3 applicability.
		/// </summary>
		private void UpdateThdi3Applicability(object sender, EventArgs e)
		{
			// THDI3 applicability is left as it is when the component choice is an on-site system.
			if (this.ComponentChangeChoice.Value != WiringSystemChoice.System_On_Site.ToString())
			{
				this.UpdateThdi3Applicability();
			}
		}

		/// <summary>
		/// Calculates Sr from V, I.
		/// </summary>
		private void CalculateSrFromVI(object sender, CancelValueChangeEventArgs e)
		{
			this.CalculateSrFromVI();
		}

		/// <summary>
		/// Calculates Pr from Sr, cosPhi.
		/// </summary>
		private void CalculatePrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
		{
			this.CalculatePrFromVICosPhi();
		}

		/// <summary>
		/// Calculates Qr from Sr, cosPhi.
		/// </summary>
		private void CalculateQrFromVICosPhi(object sender, CancelValueChangeEventArgs e)
		{
			this.CalculateQrFromVICosPhi();
		}     

		/// <summary>
		/// Calculates Z1 from R1, X1.
		/// </summary>
		private void CalculateZ1(object sender, CancelValueChangeEventArgs e)
		{
			this.CalculateZ1();
		}

		/// <summary>
		/// Calculates R1 from Z1, X1.
		/// </summary>
		private void CalculateR1DividedByX1(object sender, CancelValueChangeEventArgs e)
		{
			this.CalculateR1DividedByX1();
		}
		
		#endregion

		/// <summary>
		/// Provides a list of BtsApplicationTypeOf values which are possible depending on the product definition
		/// </summary>
		public virtual List<BtsApplicationTypeOf> BtsPossibleApplicationTypes
		{
			get
			{
			    // The base type returns null, not an empty list, so callers must check for null
			    // unless a derived product overrides this.
			    return null;
			}
		}

        #region ISynchronizedComponent Members

        /// <summary>
        /// Gets a value indicating whether the Component is synchronized
        /// with others components.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is synchronized; otherwise, <c>false</c>.
        /// </value>
        public bool IsSynchronized
        {
            get 
            {
                // A busbar trunking always reports itself as synchronized with linked components.
                return true; 
            }
        }

        /// <summary>
        /// Gets or sets the parent manager.
        /// </summary>
        /// <value>The parent manager.</value>
        public ISynchronizedElectricalComponentManager ParentManager
        {
            get
            {
                return this.parentManager;
            }

            set
            {
                this.parentManager = value;
            }
        }

        /// <summary>
        /// Gets the synchronized electrical properties
        ///  (this is a subset of the component's electrical properties).
        /// </summary>
        /// <value>The synchronized electrical properties.</value>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get 
            {
                return this.synchronizedElectricalProperties;
            }
        }

        /// <summary>
        /// Gets the synchronized non electrical properties.
        /// </summary>
        /// <value>The synchronized non electrical properties.</value>
        public Collection<string> SynchronizedNonElectricalProperties
        {
            get 
            {
                return this.synchronizedNonElectricalProperties;
            }
        }

        /// <summary>
        /// Instanciate and fills synchronizable properties.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // Calling this again replaces both collections, so anything holding references to the
            // earlier instances stops seeing updates.
            this.synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();
            this.synchronizedNonElectricalProperties = new Collection<string>();

            // The dictionary is keyed by each property's Key; Add throws if two of these
            // properties share a key.
            this.synchronizedElectricalProperties.Add(Length.Key, Length);
            this.synchronizedElectricalProperties.Add(KUser.Key, KUser);
            this.synchronizedElectricalProperties.Add(SizingCurrentChoice.Key, SizingCurrentChoice);
            this.synchronizedElectricalProperties.Add(PhaseConductorCore.Key, PhaseConductorCore);
            this.synchronizedElectricalProperties.Add(DeltaUMax.Key, DeltaUMax);
        }

	    /// <summary>
		/// Gets the component exploitation mode identifier.
		/// </summary>
		/// <returns>The exploitation mode identifier or an empty guid if 
		/// the component is not an exploitation mode.</returns>
		public Guid ExploitationModeIdentifier
		{
			get
			{ 
				// A busbar trunking is never an exploitation mode, so this always returns
				// Guid.Empty.
				return Guid.Empty;
			}
		}

        /// <summary>
        /// modify properties in PETypeOf to be compatible at devpropjectversion "0.26"
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X26Compatibity()
        {
            // Older projects stored the literal texts "Standard" and "Insulated"; these are
            // rewritten to the enum member names, and any other value is left unchanged.
            if (this.PETypeOf.Value == "Standard")
            {
                this.PETypeOf.Value = BtsPeType.Standard.ToString();
            }
            else if (this.PETypeOf.Value == "Insulated")
            {
                this.PETypeOf.Value = BtsPeType.Insulated.ToString();
            }
        }

        /// <summary>
        /// modify properties to be compatible at devpropjectversion "0.40"
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X40Compatibity()
        {
            ElectricalEquipmentResources resources = ElectricalEquipmentResources.Instance;

			// Projects saved before this version lack the AllowedRanges property and deserialize
			// it as null, so it is created here; an existing instance is kept with its value.
			if (this.allowedRanges == null)
			{
				this.allowedRanges = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.AllowedRanges", GetType(), this, "AllowedRanges");
			}
        }

		/// <summary>
		/// Modifies the for kernel project dev version 0 x48 compatibity.
		/// </summary>
		public override void ModifyForKernelProjectDevVersion0X48Compatibity()
		{
			var resources = ElectricalEquipmentResources.Instance;

			// RequestedIP is rebuilt from its resource definition, and its current value is
			// carried over onto the new instance.
			var newRequestedIp = new StringCollectionElectricalProperty(resources, "EC.BTS.ATT.RequestedIP", GetType(), this, "RequestedIP");
			newRequestedIp.Value = this.requestedIP.Value;
			this.requestedIP = newRequestedIp;

			// The new CoordinationWithCircuitBreaker instance is used only to read its default
			// value; the existing property object is kept.
			var newCoordinationWithCircuitBreaker = new BooleanElectricalProperty(resources, "EC.BTS.ATT.CoordinationWithCircuitBreaker", GetType(), this, "CoordinationWithCircuitBreaker");
			// A value the user has locked is preserved; otherwise the existing property is reset
			// to the default value of a freshly built one.
			if (!this.CoordinationWithCircuitBreaker.IsLocked)
			{
				this.CoordinationWithCircuitBreaker.Value = newCoordinationWithCircuitBreaker.Value;
			}
		}
		#endregion
    }
}
