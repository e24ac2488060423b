namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System.Collections.Generic;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalDataApi.Search;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.Notifying;
 

	/// <summary>
	///Defines the base type for synchronous generators.
	/// </summary>
    [System.Serializable]
    public abstract class SynchronousGenerator : PowerEquipment, ISynchronizedElectricalComponent, Neutral.IVoltageSource
    {
        #region Fields

        private DoubleElectricalProperty r0Property;

        private DoubleElectricalProperty raProperty;

        private DoubleElectricalProperty rbProperty; 

        private DoubleElectricalProperty rsubdProperty;

        private DoubleElectricalProperty x0PercentProperty;

        private DoubleElectricalProperty x0Property;

        private DoubleElectricalProperty xpdPercentProperty;

        private DoubleElectricalProperty xpdProperty;

        private DoubleElectricalProperty xsubdPercentProperty;

        private DoubleElectricalProperty xsubdProperty;

        private DoubleElectricalProperty z0Property;

        /// <summary>
        /// Parent manager of synchronizable element
        /// </summary>
        private ISynchronizedElectricalComponentManager parentManager;

        /// <summary>
        /// Synchronized electrical property dictionary
        /// </summary>
        private Dictionary<string, ElectricalProperty> synchronizedElectricalProperties;

        #endregion

        #region Constructor


		/// <summary>
		/// Initializes a new instance of the <see cref="SynchronousGenerator"/> class.
		/// </summary>
        protected SynchronousGenerator()
        {
            // Set before the properties are built.
            this.ImpedanceNeeded = false;

            // Must run before InitSrFromDatabase and BuildSynchronizableProperties, which
            // dereference Sr and the private property fields that are created here.
            this.BuildProperties();

            this.InitSrFromDatabase();
            // Rebuilt last, once every property it references has been created.
            this.BuildSynchronizableProperties();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the  Z0. Homopolar impedance, in ohms, seen from the generator terminal.
        /// </summary>
        /// <value>The Z0 property.</value>
        public DoubleElectricalProperty Z0
        {
            get { return this.z0Property; }
        }

        /// <summary>
        /// Gets the R0. Homopolar resistance, in ohms, seen from the generator terminal.
        /// </summary>
        /// <value>The R0 property.</value>
        public DoubleElectricalProperty R0
        {
            get { return this.r0Property; }
        }
        
        /// <summary>
        /// Gets the  X0. Homopolar reactance, in ohms, seen from the generator terminal.
        /// </summary>
        /// <value>The X0 property.</value>
        public DoubleElectricalProperty X0
        {
            get { return this.x0Property; }
        }
        
        /// <summary>
        /// Gets the XpdPercent. Direct sub transient reactance, in percent of Xs, seen from the generator terminal.
        /// </summary>
        /// <value>The XpdPercent property.</value>
        [PastedProperty]
        public DoubleElectricalProperty XpdPercent
        {
            get { return this.xpdPercentProperty; }
        }
        
        /// <summary>
        /// Gets the Xpd. Direct sub transient reactance, in percent of Xs, seen from the generator terminal.
        /// </summary>
        /// <value>The Xpd property.</value>
        public DoubleElectricalProperty Xpd
        {
            get { return this.xpdProperty; }
        }
        
        /// <summary>
        /// Gets the X0Percent. Homopolar reactance, in percent of Xs, seen from the generator terminal.
        /// </summary>
        /// <value>The X0Percent property.</value>
        [PastedProperty]
        public DoubleElectricalProperty X0Percent
        {
            get { return this.x0PercentProperty; }
        }
        
        /// <summary>
        /// Gets the XsubdPercent. Homopolar sub transient reactance, in percent of Xs, seen from the generator terminal.
        /// </summary>
        /// <value>The XsubdPercent property.</value>
        [PastedProperty]
        public DoubleElectricalProperty XsubdPercent
        {
            get { return this.xsubdPercentProperty; }
        }
        
        /// <summary>
        /// Gets the Xsubd. Homopolar sub transient reactance, in ohms, seen from the generator terminal.
        /// </summary>
        /// <value>The Xsubd property.</value>
        public DoubleElectricalProperty Xsubd
        {
            get { return this.xsubdProperty; }
        }
        
        /// <summary>
        /// Gets the Rb. Generetor's homopolar RESISTANCE value.
        /// </summary>
        /// <value>The Rb property.</value>
        public DoubleElectricalProperty Rb
        {
            get { return this.rbProperty; }
        }
        
        /// <summary>
        /// Gets the Ra. Generetor's  -ohms- transient resistance value.
        /// </summary>
        /// <value>The Ra property.</value>
        public DoubleElectricalProperty Ra
        {
            get { return this.raProperty; }
        }
        
        /// <summary>
        /// Gets the Rsubd. Generator's homopolar sub-transient resistance value.
        /// </summary>
        /// <value>The Rsubd property.</value>
        public DoubleElectricalProperty Rsubd
        {
            get { return this.rsubdProperty; }
        }

        /// <summary>
        /// Gets the Zpd. Generator direct sub-transient impedance.
        /// </summary>
        /// <value>The Zpd property.</value>
        public DoubleElectricalProperty Zpd
        {
            // Returns the same object as Xpd, so writing to either property changes the other.
            get { return this.xpdProperty; }
        }

        /// <summary>
        /// Gets the Zsubd. Generator homopolar  sub-transient impedance.
        /// </summary>
        /// <value>The Zsubd property.</value>
        public DoubleElectricalProperty Zsubd
        {
            // Returns the same object as Xsubd.
            get { return this.xsubdProperty; }
        }

        #endregion
        #region Methods

        /// <summary>
        /// Builds the synchronizable properties.
        /// </summary>
        public void BuildSynchronizableProperties()
        {
            // Replaces the dictionary each time it is called, so a manager holding the old
            // instance's properties keeps its event subscriptions on those same objects.
            this.synchronizedElectricalProperties = new Dictionary<string, ElectricalProperty>();

            // These keys have to match the main component's keys when the generator joins a group,
            // or the indexer lookup in the manager throws.
            this.synchronizedElectricalProperties.Add(this.SystemEarthingArrangement.Key, this.SystemEarthingArrangement);
            // Only the percent reactances are synchronized; the ohmic Xpd, X0 and Xsubd are not.
            this.synchronizedElectricalProperties.Add(this.xpdPercentProperty.Key, this.xpdPercentProperty);
            this.synchronizedElectricalProperties.Add(this.X0Percent.Key, this.X0Percent);
            this.synchronizedElectricalProperties.Add(this.XsubdPercent.Key, this.XsubdPercent);
            // Dictionary.Add throws ArgumentException if two of these properties share a key.
            this.synchronizedElectricalProperties.Add(this.Sr.Key, this.Sr);
            this.synchronizedElectricalProperties.Add(this.raProperty.Key, this.raProperty);
            this.synchronizedElectricalProperties.Add(this.rbProperty.Key, this.rbProperty);
        }

        /// <summary>
        /// Builds the properties.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            this.Sr = new DoubleCollectionElectricalProperty(resources, "EC.CMP.ATT.Sr", this.GetType(), this, "Sr");
            this.Ir = new DoubleElectricalProperty(resources, "EC.CMP.ATT.Ir", this.GetType(), this, "Ir");
            this.xpdPercentProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.XpdPercent", this.GetType(), this, "XpdPercent");
            this.xpdProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.Xpd", this.GetType(), this, "Xpd");
            this.R1 = new DoubleElectricalProperty(resources, "EC.CMP.ATT.R1", this.GetType(), this, "R1");
            this.z0Property = new DoubleElectricalProperty(resources, "EC.CMP.ATT.Z0", this.GetType(), this, "Z0");
            this.r0Property = new DoubleElectricalProperty(resources, "EC.CMP.ATT.R0", this.GetType(), this, "R0");
            this.x0Property = new DoubleElectricalProperty(resources, "EC.CMP.ATT.X0", this.GetType(), this, "X0");
            this.x0PercentProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.X0Percent", this.GetType(), this, "X0Percent");
            this.rsubdProperty = new DoubleElectricalProperty(resources, "EC.CMP.ATT.Rsubd", this.GetType(), this, "Rsubd");
            this.xsubdPercentProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.XsubdPercent", this.GetType(), this, "XsubdPercent");
            this.xsubdProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.Xsubd", this.GetType(), this, "Xsubd");
            this.raProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.Ra", this.GetType(), this, "Ra");
            this.rbProperty = new DoubleElectricalProperty(resources, "EC.SYN.ATT.Rb", this.GetType(), this, "Rb");
            this.Polarity = new StringCollectionElectricalProperty(resources, "EC.CMP.ATT.Polarity", this.GetType(), this, "Polarity");
        }

        /// <summary>
        /// Initializes the generator power from the database.
        /// </summary>
        public void InitSrFromDatabase()
        {
            List<double> powerList = GeneratorSearch.PowerList;
            // Read before the allowed values are replaced, so that a current power that is still
            // allowed is kept.
            double currentSr = this.Sr.Value;

            // An empty list keeps the current value even though it is not allowed. Otherwise the
            // first listed power is used, for example {100, 250} with a current value of 0 gives
            // 100.
            if (!powerList.Contains(currentSr) && powerList.Count > 0)
            {
                currentSr = powerList[0];
            }

            ((DoubleCollectionElectricalProperty)this.Sr).UpdateAuthorizedValues(powerList, currentSr);
        }

        /// <summary>
        /// Modifies for kernel project dev version 0 x23 compatibity.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X23Compatibity()
        {
            // A fresh Ra property carries the current limits from the resources and is used only
            // as a template for the new maximum.
            DoubleElectricalProperty raPropertyWith24AsMaximum = 
                new DoubleElectricalProperty(ElectricalEquipmentResources.Instance, "EC.SYN.ATT.Ra", this.GetType(), this, "Ra");

            try
            {
                // If the stored Ra value exceeds the new maximum, ArgumentOutOfRangeException is
                // thrown; the value is then clamped to the maximum and a warning is shown.
                this.Ra.UpdateMaximumLimit(raPropertyWith24AsMaximum);
            }
            catch (System.ArgumentOutOfRangeException)
            {
                this.Ra.Value = this.Ra.Maximum;
                IMessageLocalizer localizer = ElectricalEquipmentResources.Instance.Dictionary;
                MessagesNotifier.Instance.Notify(
                    MessageBehavior.Warning, 
                    new LocalizedMessage("Message.SynchronousGenerator.RaOutOfRange", localizer));
            }
        }

        #endregion
        #region ISynchronizedElectricalComponent Members

        /// <summary>
        /// Gets a value indicating whether this instance is synchronized.
        /// </summary>
        /// <value>	<c>true</c> if this instance is synchronized; otherwise, <c>false</c>.</value>
        public bool IsSynchronized
        {
            // Always true, so a generator can always join a synchronization group.
            get { return true; }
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
        /// Gets a dictionary used to store the synchronized properties.
        /// </summary>
        /// <value>The synchronized electrical properties.</value>
        public Dictionary<string, ElectricalProperty> SynchronizedElectricalProperties
        {
            get { return this.synchronizedElectricalProperties; }
        }

        /// <summary>
        /// Gets a collection used to store the synchronized non electrical properties.
        /// </summary>
        /// <value>The synchronized non electrical properties.</value>
        /// <remarks>Used only by electrical transformer</remarks>
        public System.Collections.ObjectModel.Collection<string> SynchronizedNonElectricalProperties
        {
            // Null means the manager never attaches the non-electrical handler to a generator.
            get { return null; }
        }

		/// <summary>
        /// Gets the identifier of the current mode of exploitation 
        /// (needed for synchronization of transformer dual technical flags).
        /// </summary>
        /// <value>The mode of exploitation identifier.</value>
        public System.Guid ExploitationModeIdentifier
        {
            // Always Guid.Empty, so the generator's properties are looked up by their plain keys
            // with no mode suffix.
            get { return System.Guid.Empty; }
        }

        #endregion
    }
}
