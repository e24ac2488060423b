namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    using System;
    using ElectricalProperties;
    using ElectricalResources.Neutral.Utilities;
    using Utilities;

    /// <summary>
    ///   Equipment instance of the <see cref = "JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.PowerEquipment" /> type.
    /// </summary>
    /// <remarks>
    ///  This type is a member of the PowerEquipment object model.
    /// </remarks>
    [Serializable]
    public abstract class VariableSpeedDrive : PowerEquipment, IMotorCommand
    {
        /// <summary>
        /// Every property field is created once in BuildProperties, from the constructor, so none
        /// is null after construction.
        /// </summary>
        private StringElectricalProperty cableCSAMaxDownstreamProperty;

        private DoubleElectricalProperty inMaxProperty;

        private StringCollectionElectricalProperty ipProperty;

        private DoubleElectricalProperty irMotorProperty;

        private DoubleElectricalProperty iscMaxProperty;

        private DoubleElectricalProperty itransientMaxProperty;

        private StringCollectionElectricalProperty lineInductorProperty;

        /// <summary>
        /// The identifier keeps the digit zero in "0vertorque"; the key, the property name and the
        /// change notification all use that spelling, so rename them together.
        /// </summary>
        private StringCollectionElectricalProperty permissibleTransient0vertorqueProperty;

        private DoubleElectricalProperty plossesProperty;

        private DoubleElectricalProperty prMotorProperty;

        private DoubleElectricalProperty transient0vertorqueProperty;


        /// <summary>
        /// Gets the permissible transient overtorque of the variable speed drive.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.StringCollectionElectricalProperty"/> class.
        /// </value>
        [PastedProperty]
        public StringCollectionElectricalProperty PermissibleTransient0vertorque
        {
            get
            {
                return this.permissibleTransient0vertorqueProperty;
            }

            // Setters are protected, so only derived types can replace a property object. Each
            // replacement raises a change notification under the public property name.
            protected set
            {
                this.permissibleTransient0vertorqueProperty = value;
                this.OnPropertyChanged("PermissibleTransient0vertorque");
            }
        }

        /// <summary>
        /// Gets the transient overtorque of the variable speed drive.
        /// </summary>
        /// <value>
        /// An instance of the <see cref="JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties.DoubleElectricalProperty"/> class.
        /// </value>
        public DoubleElectricalProperty Transient0vertorque
        {
            get
            {
                return this.transient0vertorqueProperty;
            }

            protected set
            {
                this.transient0vertorqueProperty = value;
                this.OnPropertyChanged("Transient0vertorque");
            }
        }

        /// <summary>
        ///   Gets the IP protection degree of the variable speed drive.
        /// </summary>
        /// <value>The IP protection degree of the variable speed drive.</value>
        [PastedProperty]
        public StringCollectionElectricalProperty IP
        {
            get
            {
                return this.ipProperty;
            }

            protected set
            {
                this.ipProperty = value;
                this.OnPropertyChanged("IP");
            }
        }

        /// <summary>
        ///   Gets the maximal rated current of the variable speed drive.
        /// </summary>
        /// <value>The maximal rated current of the variable speed drive.</value>
        public DoubleElectricalProperty InMax
        {
            get
            {
                return this.inMaxProperty;
            }

            protected set
            {
                this.inMaxProperty = value;
                this.OnPropertyChanged("InMax");
            }
        }

        /// <summary>
        ///   Gets the maximal transient current of the variable speed drive.
        /// </summary>
        /// <value>The maximal transient current of the variable speed drive.</value>
        public DoubleElectricalProperty ItransientMax
        {
            get
            {
                return this.itransientMaxProperty;
            }

            protected set
            {
                this.itransientMaxProperty = value;
                this.OnPropertyChanged("ItransientMax");
            }
        }

        /// <summary>
        ///   Gets the maximal short-circuit current of the variable speed drive.
        /// </summary>
        /// <value>The maximal short-circuit current of the variable speed drive.</value>
        public DoubleElectricalProperty IscMax
        {
            get
            {
                return this.iscMaxProperty;
            }

            protected set
            {
                this.iscMaxProperty = value;
                this.OnPropertyChanged("IscMax");
            }
        }

        /// <summary>
        ///   Gets the power losses of the variable speed drive.
        /// </summary>
        /// <value>The power losses of the variable speed drive.</value>
        public DoubleElectricalProperty Plosses
        {
            get
            {
                return this.plossesProperty;
            }

            protected set
            {
                this.plossesProperty = value;
                this.OnPropertyChanged("Plosses");
            }
        }

        /// <summary>
        ///   Gets the cable CSA maximal downstream of the variable speed drive.
        /// </summary>
        /// <value>The cable CSA maximal downstream of the variable speed drive.</value>
        public StringElectricalProperty CableCSAMaxDownstream
        {
            get
            {
                return this.cableCSAMaxDownstreamProperty;
            }

            protected set
            {
                this.cableCSAMaxDownstreamProperty = value;
                this.OnPropertyChanged("CableCSAMaxDownstream");
            }
        }

        /// <summary>
        ///   Gets the line inductor of the variable speed drive.
        /// </summary>
        /// <value>The line inductor of the variable speed drive.</value>
        public StringCollectionElectricalProperty LineInductor
        {
            get
            {
                return this.lineInductorProperty;
            }

            protected set
            {
                this.lineInductorProperty = value;
                this.OnPropertyChanged("LineInductor");
            }
        }

        /// <summary>
        ///   Gets the rated power of the motor.
        /// </summary>
        /// <value>The rated power of the motor.</value>
        public DoubleElectricalProperty PrMotor
        {
            get
            {
                return this.prMotorProperty;
            }

            protected set
            {
                this.prMotorProperty = value;
                this.OnPropertyChanged("PrMotor");
            }
        }

        /// <summary>
        /// Gets the rated current of the motor.
        /// </summary>
        /// <value>The rated current of the motor.</value>
        public DoubleElectricalProperty IrMotor
        {
            get
            {
                return this.irMotorProperty;
            }

            protected set
            {
                this.irMotorProperty = value;
                this.OnPropertyChanged("IrMotor");
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VariableSpeedDrive"/> class.
        /// </summary>
        protected VariableSpeedDrive()
        {
            // This flag is set before the properties are built, so it is already in place if
            // anything during property construction reads it.
            this.ImpedanceNeeded = true;
            this.BuildProperties();
        }

        /// <summary>
        /// Each property takes a resource key, the runtime type of this instance and the owner. The
        /// last argument must equal the public property name passed to OnPropertyChanged, so
        /// notifications and property metadata refer to the same member.
        /// </summary>
        private void BuildProperties()
        {
            // All properties share one resource provider and take their attribute metadata from
            // the "EC.VSD.ATT." keys.
            AbstractAssemblyResources resources = ElectricalEquipmentResources.Instance;

            // GetType() returns the concrete derived drive type, not VariableSpeedDrive, so
            // metadata lookups are made per concrete class.
            this.permissibleTransient0vertorqueProperty = new StringCollectionElectricalProperty(
                resources,
                "EC.VSD.ATT.PermissibleTransient0vertorque",
                this.GetType(),
                this,
                "PermissibleTransient0vertorque");

            this.transient0vertorqueProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.Transient0vertorque",
                this.GetType(),
                this,
                "Transient0vertorque");

            this.ipProperty = new StringCollectionElectricalProperty(
                resources,
                "EC.VSD.ATT.IP",
                this.GetType(),
                this,
                "IP");

            this.inMaxProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.InMax",
                this.GetType(),
                this,
                "InMax");

            this.itransientMaxProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.ItransientMax",
                this.GetType(),
                this,
                "ItransientMax");

            this.iscMaxProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.IscMax",
                this.GetType(),
                this,
                "IscMax");

            this.plossesProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.Plosses",
                this.GetType(),
                this,
                "Plosses");

            // The CSA limit is held as a string property rather than a double.
            this.cableCSAMaxDownstreamProperty = new StringElectricalProperty(
               resources,
               "EC.VSD.ATT.CableCSAMaxDownstream",
               this.GetType(),
               this,
               "CableCSAMaxDownstream");

            this.lineInductorProperty = new StringCollectionElectricalProperty(
                resources,
                "EC.VSD.ATT.LineInductor",
                this.GetType(),
                this,
                "LineInductor");

            this.prMotorProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.PrMotor",
                this.GetType(),
                this,
                "PrMotor");

            this.irMotorProperty = new DoubleElectricalProperty(
                resources,
                "EC.VSD.ATT.IrMotor",
                this.GetType(),
                this,
                "IrMotor");
        }

        #region IMotorCommand Members
        /// <summary>
        /// Gets a value indicating whether this instance is a motor command.
        /// </summary>
        /// <value>
        /// Always <c>true</c> for a variable speed drive.
        /// </value>
        public bool IsMotorCommand
        {
            // A drive is always a motor command, whatever its property values.
            get
            {
                return true;
            }
        }

        #endregion IMotorCommand Members
    }
}
