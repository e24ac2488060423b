namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System;
    using ElectricalProperties;
    using ElectricalResources;

    /// <summary>
    /// Ups abstract class.
    /// </summary>
    /// <seealso cref="PowerEquipment" />
    [Serializable]
    public abstract class Ups : PowerEquipment
    {
        #region Members
        /// <summary>
        /// Bool to set a transformer or not.
        /// </summary>
        private BooleanElectricalProperty isTransformerRequestedProperty;

        /// <summary>
        /// From value of the user. (separated or mutualized).
        /// </summary>
        private StringCollectionElectricalProperty R1R2ConnectionProperty;

        /// <summary>
        /// Percentage of UPS for each R (Separated case only)
        /// </summary>
        private DoubleCollectionElectricalProperty redundancyProperty;

        /// <summary>
        /// UR1 given from Source outside.
        /// </summary>
        private VoltageElectricalProperty uR1Propagated;

        /// <summary>
        /// UR2 given from Source outside.
        /// </summary>
        private VoltageElectricalProperty uR2Propagated;

        /// <summary>
        /// UROut given from Source outside.
        /// </summary>
        private VoltageElectricalProperty uROutPropagated;

        /// <summary>
        /// The bypass polarity
        /// </summary>
        private StringCollectionElectricalProperty bypassPolarityProperty;

        /// <summary>
        /// This is the value of the R1 SEA sent to the devices connected to the UPS
        /// </summary>
        private StringCollectionElectricalProperty r1SystemEarthingArrangementProperty;

        /// <summary>
        /// This is the value of the R2 SEA sent to the devices connected to the UPS
        /// </summary>
        private StringCollectionElectricalProperty r2SystemEarthingArrangementProperty;

        /// <summary>
        /// This is the value of the ROut SEA sent to the devices connected to the UPS
        /// </summary>
        private StringCollectionElectricalProperty rOutSystemEarthingArrangementProperty;

        /// <summary>
        /// Fake Imp Zero Sequence
        /// </summary>
        private DoubleElectricalProperty zUps1Property;

        /// <summary>
        /// Fake Imp Zero Sequence
        /// </summary>
        private DoubleElectricalProperty zUps2Property;

        /// <summary>
        /// Fake Imp Zero Sequence
        /// </summary>
        private DoubleElectricalProperty zUps3Property;

        /// <summary>
        /// User input
        /// </summary>
        private DoubleElectricalProperty upsIk1Property;

        /// <summary>
        /// User input
        /// </summary>
        private DoubleElectricalProperty upsIk2Property;

        /// <summary>
        /// User input
        /// </summary>
        private DoubleElectricalProperty upsIk3Property;
        #endregion

        #region Properties

        public DoubleElectricalProperty UpsIk1
        {
            get { return this.upsIk1Property; }
        }

        public DoubleElectricalProperty UpsIk2
        {
            get { return this.upsIk2Property; }
        }

        public DoubleElectricalProperty UpsIk3
        {
            get { return this.upsIk3Property; }
        }

        public DoubleElectricalProperty ZUps1
        {
            get { return this.zUps1Property; }
        }

        public DoubleElectricalProperty ZUps2
        {
            get { return this.zUps2Property; }
        }

        public DoubleElectricalProperty ZUps3
        {
            get { return this.zUps3Property; }
        }

        /// <summary>
        /// UR1 given from Source outside.
        /// </summary>
        [PastedProperty]
        public VoltageElectricalProperty UR1Propagated
        {
            get { return this.uR1Propagated; }
            protected set { this.uR1Propagated = value; }
        }

        /// <summary>
        /// UR2 given from Source outside.
        /// </summary>
        [PastedProperty]
        public VoltageElectricalProperty UR2Propagated
        {
            get { return this.uR2Propagated; }
            protected set { this.uR2Propagated = value; }
        }

        /// <summary>
        /// UROut given from Source outside.
        /// </summary>
        [PastedProperty]
        public VoltageElectricalProperty UROutPropagated
        {
            get { return this.uROutPropagated; }
            protected set { this.uROutPropagated = value; }
        }

        /// <summary>
        /// The bypass polarity
        /// </summary>
        [PastedProperty(CopiedInSwitchComponent = true)]
        public StringCollectionElectricalProperty BypassPolarity
        {
            get { return this.bypassPolarityProperty; }
            protected set { this.bypassPolarityProperty = value; }
        }

        [PastedProperty]
        public DoubleCollectionElectricalProperty Redundancy
        {
            get { return this.redundancyProperty; }
        }

        [PastedProperty]
        public BooleanElectricalProperty IsTransformerRequested
        {
            get { return this.isTransformerRequestedProperty; }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty R1R2Connection
        {
            get { return this.R1R2ConnectionProperty; }
            protected set { this.R1R2ConnectionProperty = value; }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty R1SystemEarthingArrangement
        {
            get { return this.r1SystemEarthingArrangementProperty; }
            protected set { this.r1SystemEarthingArrangementProperty = value; }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty R2SystemEarthingArrangement
        {
            get { return this.r2SystemEarthingArrangementProperty; }
            protected set { this.r2SystemEarthingArrangementProperty = value; }
        }

        [PastedProperty]
        public StringCollectionElectricalProperty ROutSystemEarthingArrangement
        {
            get { return this.rOutSystemEarthingArrangementProperty; }
            protected set { this.rOutSystemEarthingArrangementProperty = value; }
        }

        #endregion

        #region Constructors

        protected Ups()
        {
            // Properties must exist before the defaults below touch them, otherwise these lines
            // hit null references.
            this.BuildProperties();

            //default, unplugged should not be in a inputMode that we dont support
            this.ROutSystemEarthingArrangement.IsApplicable = false;
            // Output voltage, output earthing arrangement and bypass polarity start not applicable
            // until the UPS is connected.
            this.UROutPropagated.IsApplicable = false;
            this.BypassPolarity.IsApplicable = false;
        }

        /// <summary>
        /// This method builds the properties.
        /// </summary>
        private void BuildProperties()
        {
            var resources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
            this.R1R2Connection = new StringCollectionElectricalProperty(
                resources, "EC.UPS.ATT.R1R2", this.GetType(), this, "R1R2");
            this.isTransformerRequestedProperty = new BooleanElectricalProperty(
                resources, "EC.UPS.ATT.IsTransformerRequested", this.GetType(), this, "IsTransformerRequested");
            this.redundancyProperty = new DoubleCollectionElectricalProperty(
                resources, "EC.UPS.ATT.Redundancy", this.GetType(), this, "Redundancy");
            this.bypassPolarityProperty = new StringCollectionElectricalProperty(
                resources, "EC.CMP.ATT.BypassPolarity", this.GetType(), this, "BypassPolarity");

            this.uR1Propagated = new VoltageElectricalProperty(
                resources, "EC.UPS.ATT.UR1", this.GetType(), this, "UR1");
            this.uR2Propagated = new VoltageElectricalProperty(
                resources, "EC.UPS.ATT.UR2", this.GetType(), this, "UR2");
            this.uROutPropagated = new VoltageElectricalProperty(
                resources, "EC.UPS.ATT.UROut", this.GetType(), this, "UROut");
            this.r1SystemEarthingArrangementProperty = new StringCollectionElectricalProperty(
                resources, "EC.UPS.ATT.R1SystemEarthingArrangement", this.GetType(), this, "R1SystemEarthingArrangement");
            this.r2SystemEarthingArrangementProperty = new StringCollectionElectricalProperty(
                resources, "EC.UPS.ATT.R2SystemEarthingArrangement", this.GetType(), this, "R2SystemEarthingArrangement");
            this.rOutSystemEarthingArrangementProperty = new StringCollectionElectricalProperty(
                resources, "EC.UPS.ATT.ROutSystemEarthingArrangement", this.GetType(), this, "ROutSystemEarthingArrangement");

            this.zUps1Property = new DoubleElectricalProperty(resources, "EC.UPS.ATT.ZUps1", this.GetType(), this, "ZUps1");
            this.zUps2Property = new DoubleElectricalProperty(resources, "EC.UPS.ATT.ZUps2", this.GetType(), this, "ZUps2");
            this.zUps3Property = new DoubleElectricalProperty(resources, "EC.UPS.ATT.ZUps3", this.GetType(), this, "ZUps3");

            this.upsIk1Property = new DoubleElectricalProperty(resources, "EC.UPS.ATT.UpsIk1", this.GetType(), this, "UpsIk1");
            this.upsIk2Property = new DoubleElectricalProperty(resources, "EC.UPS.ATT.UpsIk2", this.GetType(), this, "UpsIk2");
            this.upsIk3Property = new DoubleElectricalProperty(resources, "EC.UPS.ATT.UpsIk3", this.GetType(), this, "UpsIk3");
        }
        #endregion

        protected override void SetCoherenceMode(string coherenceMode)
        {
            // Only user-facing choices are seizable; rated current, power factor, reactive power,
            // propagated voltages, earthing arrangements and the Z values are always calculated.
            this.Polarity.InputMode = InputMode.Seizable;
            this.Ir.InputMode = InputMode.Calculable;
            this.CosPhiRated.InputMode = InputMode.Calculable;
            this.Qr.InputMode = InputMode.Calculable;
            this.Thdi3.InputMode = InputMode.Seizable;
            this.AmbientTemperatureAir.InputMode = InputMode.Seizable;
            this.R1R2Connection.InputMode = InputMode.Seizable;
            this.IsTransformerRequested.InputMode = InputMode.Seizable;
            this.Redundancy.InputMode = InputMode.Seizable;
            this.UR1Propagated.InputMode = InputMode.Calculable;
            this.UR2Propagated.InputMode = InputMode.Calculable;
            this.UROutPropagated.InputMode = InputMode.Calculable;
            this.R1SystemEarthingArrangement.InputMode = InputMode.Calculable;
            this.R2SystemEarthingArrangement.InputMode = InputMode.Calculable;
            this.ROutSystemEarthingArrangement.InputMode = InputMode.Calculable;
            this.ZUps1.InputMode = InputMode.Calculable;
            this.ZUps2.InputMode = InputMode.Calculable;
            this.ZUps3.InputMode = InputMode.Calculable;
        }

        /// <summary>
        /// True if the Ups is mutualized
        /// It will return false if the Ups is hot standby or separation is used
        /// </summary>
        public bool IsMutualized
        {
            get
            {
                // Compares the stored string with the enumeration name, so a value saved under
                // another spelling counts as neither mutualized nor separated.
                return Equals(this.R1R2Connection.Value, ElectricalResources.Neutral.Enumerations.UpsR1R2Connection.Mutualized.ToString());
            }
        }

        public bool IsSeparated
        {
            get
            {
                // Like IsMutualized, this only matches the exact enumeration name; both can be
                // false at once.
                return Equals(this.R1R2Connection.Value, ElectricalResources.Neutral.Enumerations.UpsR1R2Connection.Separated.ToString());
            }
        }

        /// <summary>
        /// Calculates ZUps1.
        /// </summary>
        public void CalculateZUps1()
        {
            // Vr times sqrt(2) divided by the user short-circuit current; for example Vr 230 and
            // UpsIk1 1000 give about 0.325. A zero UpsIk1 gives infinity rather than an exception,
            // since this is double division.
            this.ZUps1.Value = this.Vr.Value * Math.Sqrt(2) / this.UpsIk1.Value;
        }

        /// <summary>
        /// Calculates ZUps2.
        /// </summary>
        public void CalculateZUps2()
        {
            // Same formula as ZUps1, using UpsIk2.
            this.ZUps2.Value = this.Vr.Value * Math.Sqrt(2) / this.UpsIk2.Value;
        }

        /// <summary>
        /// Calculates ZUps3.
        /// </summary>
        public void CalculateZUps3()
        {
            // Same formula as ZUps1, using UpsIk3.
            this.ZUps3.Value = this.Vr.Value * Math.Sqrt(2) / this.UpsIk3.Value;
        }

        public void CalculateIr()
        {
            // Throws if Polarity.Value is not a PolarityEnumeration name.
            var polarity = (ElectricalResources.PolarityEnumeration)Enum.Parse(
                typeof(ElectricalResources.PolarityEnumeration), this.Polarity.Value);

            // Current is derived from apparent power and the output voltage, not from an input
            // voltage, so UROutPropagated must be calculated first.
            this.Ir.Value = ElectricalResources.Neutral.BasicCalculations.CurrentFromSV(
                polarity, this.Sr.Value, this.UROutPropagated.Value);
        }

        public void CalculatePr()
        {
            // Active power is apparent power times the rated power factor; for example Sr 10000
            // and cos phi 0.8 give 8000.
            this.Pr.Value = this.Sr.Value * this.CosPhiRated.Value;
        }

        public void ModifyForKernaelProjectDevVersion0X493Compatibility()
        {
            // Data saved before BypassPolarity existed deserializes with a null field; it is only
            // created when missing so that an existing value is kept.
            if (this.BypassPolarity == null)
            {
                var resources = ElectricalEquipment.Utilities.ElectricalEquipmentResources.Instance;
                this.BypassPolarity = new StringCollectionElectricalProperty(
                   resources, "EC.CMP.ATT.BypassPolarity", this.GetType(), this, "BypassPolarity");
            }
        }
    }
}
