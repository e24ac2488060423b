namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.SaudiArabiaCenelec
{
    using System;
    using ElectricalProperties;
    using EuropeCenelec;
    using ElectricalResources.Neutral.Utilities;
    using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
    using Kernel.NCover;

    /// <summary>
    /// This class is used as a equipment object.
    /// </summary>
    /// <remarks>
    /// It inherits from the <see cref="EuropeCenelec.Cable"/> class.
    /// </remarks>
    [Serializable]
    [CoverageExclude]
    public class Cable : EuropeCenelec.Cable
    {
        #region Private members

        /// <summary>
        /// These two properties extend the base cable with a burial depth and its depth factor.
        /// </summary>
        private DoubleElectricalProperty depthProperty;

        private DoubleElectricalProperty fdepthProperty;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="Cable" /> class.
        /// </summary>
        protected internal Cable()
        {
            // The properties are created here, so Depth and FDepth are non-null once the
            // constructor returns.
            this.BuildProperties();
        }

        #region Properties

        /// <summary>
        /// Gets or sets the depth property.
        /// </summary>
        /// <value>
        /// The depth property.
        /// </value>
        protected DoubleElectricalProperty DepthProperty
        {
            get
            {
                return this.depthProperty;
            }

            // Assigning through these setters raises no change notification, unlike the property
            // setters on the equipment types.
            set
            {
                this.depthProperty = value;
            }
        }

        /// <summary>
        /// Gets or sets the f depth property.
        /// </summary>
        /// <value>
        /// The f depth property.
        /// </value>
        protected DoubleElectricalProperty FdepthProperty
        {
            get
            {
                return this.fdepthProperty;
            }

            set
            {
                this.fdepthProperty = value;
            }
        }

        /// <summary>
        /// Gets the depth.
        /// </summary>
        /// <value>
        /// The depth property value.
        /// </value>
        public DoubleElectricalProperty Depth
        {
            // Read-only publicly; only derived types can replace the property object, through
            // DepthProperty.
            get
            {
                return this.depthProperty; 
            }
        }

        /// <summary>
        /// Gets the f depth.
        /// </summary>
        /// <value>
        /// The f depth property value.
        /// </value>
        public DoubleElectricalProperty FDepth
        {
            get
            {
                return this.fdepthProperty;
            }
        }
        #endregion            

        /// <summary>
        /// Builds the properties.
        /// </summary>
        private void BuildProperties()
        {
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;
            // The property names "Depth" and "FDepth" must match the public members that expose
            // them.
            this.depthProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.Depth", this.GetType(), this, "Depth");
            this.fdepthProperty = new DoubleElectricalProperty(resources, "EC.CBL.ATT.FDepth", this.GetType(), this, "FDepth");
        }

        /// <summary>
        /// Sets the coherence mode for new installation.
        /// </summary>
        protected override void SetCoherenceModeForNewInstallation()
        {
            // The base modes are applied first, so setting FDepth to Calculable afterwards is not
            // overwritten by the base class.
            base.SetCoherenceModeForNewInstallation();
            this.FDepth.InputMode = InputMode.Calculable;
        }
    }
}
