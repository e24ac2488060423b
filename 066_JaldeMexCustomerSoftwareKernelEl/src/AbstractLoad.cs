using System;
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Utilities;
using JaldeMex.CustomerSoftware.Kernel.Logging;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Defines an abstract load equipment.
    /// </summary>
    [Serializable]
    public abstract class AbstractLoad : PowerEquipment, IComponentCountSource
    {
        /// <summary>
        /// Gets the Ku coefficient
        /// </summary>
        private DoubleElectricalProperty kuProperty;

        /// <summary>
        /// Gets the delta U max
        /// </summary>
        private DoubleElectricalProperty deltaUMaxProperty;

        /// <summary>
        /// Gets the over voltage sensitivity property
        /// </summary>
        private BooleanElectricalProperty overVoltageSensitivity;

        /// <summary>
        /// Gets the voltage drop high is error property
        /// </summary>
        private BooleanElectricalProperty voltageDropHighIsError;

        /// <summary>
        /// Gets/sets load phase connection in automatic mode by using load phase list
        /// </summary>
        private List<PhaseConnectionEnumeration> phaseListInAuto;

        /// <summary>
        /// Gets the K u.
        /// </summary>
        /// <value>The K u.</value>
        public DoubleElectricalProperty Ku
        {
            get { return kuProperty; }
        }
        /// <summary>
        /// Gets the delta U max.
        /// </summary>
        /// <value>The max delta U.</value>
        [PastedProperty]
        public DoubleElectricalProperty DeltaUMax
        {
            get { return deltaUMaxProperty; }
        }



        /// <summary>
        /// Gets the loads number.
        /// </summary>
        /// <value>The loads number.</value>
        [PastedProperty]
        public IntegerElectricalProperty LoadsNumber
        {
            // Exposes the ComponentCount from the base as the loads number, so both names refer to
            // one property object.
            get { return this.ComponentCount; }
        }

        /// <summary>
        /// Gets the over voltage sensitivity.
        /// </summary>
        /// <value>The over voltage sensitivity.</value>
        [PastedProperty]
        public BooleanElectricalProperty OverVoltageSensitivity
        {
            get { return this.overVoltageSensitivity; }
            set { this.overVoltageSensitivity = value; }
        }

        /// <summary>
        /// Gets the voltage drop high is error.
        /// </summary>
        /// <value>The voltage drop high is error.</value>
        [PastedProperty]
        public BooleanElectricalProperty VoltageDropHighIsError
        {
            get { return this.voltageDropHighIsError; }
            set { this.voltageDropHighIsError = value; }
        }

        /// <summary>
        /// Gets the phase list in auto.
        /// </summary>
        /// <value>The phase list in auto.</value>
        public List<PhaseConnectionEnumeration> PhaseListInAuto
        {
            get
            {
                return this.phaseListInAuto;
            }
            set
            {
                this.phaseListInAuto = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AbstractLoad"/> class.
        /// </summary>
        protected AbstractLoad() : base()
        {
            this.BuildProperties();
        }


        private void BuildProperties()
        {
            AbstractAssemblyResources a = ElectricalEquipmentResources.Instance;

            // Starts empty, never null, after construction; the setter can still replace it with
            // null.
            this.phaseListInAuto = new List<PhaseConnectionEnumeration>();
            kuProperty = new DoubleElectricalProperty(a, "EC.ALO.ATT.Ku", this.GetType(), this, "Ku");
            deltaUMaxProperty = new DoubleElectricalProperty(a, "EC.ALO.ATT.DeltaUMax", this.GetType(), this, "DeltaUMax");
            overVoltageSensitivity = new BooleanElectricalProperty(a, "EC.CMP.ATT.OverVoltageSensitivity", this.GetType(), this, "OverVoltageSensitivity");
            voltageDropHighIsError = new BooleanElectricalProperty(a, "EC.CMP.ATT.VoltageDropHighIsError", this.GetType(), this, "VoltageDropHighIsError");
        }

        /// <summary>
        /// Gets or sets the maximum total voltage drop.
        /// </summary>
        /// <value>The maximum total voltage drop.</value>
        public double MaximumTotalVoltageDrop
        {
            get;
            set;
        }

        /// <summary>
        /// Plain field with no electrical property wrapper, so it carries no resource key and is
        /// not pasted.
        /// </summary>
        private bool _voltageDropIsToHigh;
        /// <summary>
        /// Gets or sets a value indicating whether [voltage drop is to high].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [voltage drop is to high]; otherwise, <c>false</c>.
        /// </value>
        public bool VoltageDropIsToHigh
        {
            get { return _voltageDropIsToHigh; }
            set { _voltageDropIsToHigh = value; }
        }


        /// <summary>
        /// Modifications the needed for kernel Project dev version 0.40 compatibity.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X40Compatibity()
        {
            // mdify object for ElectricalProject project dev version 40
            AbstractAssemblyResources a = ElectricalEquipmentResources.Instance;

            // Objects read back from older saved projects may lack this field, since
            // deserialization skips the constructor; only a missing property is created, an
            // existing value is kept.
            if (this.overVoltageSensitivity == null)
            {
                // Uses the same resource key and name as BuildProperties, so a repaired object
                // matches a newly built one.
                this.OverVoltageSensitivity = new BooleanElectricalProperty(a, "EC.CMP.ATT.OverVoltageSensitivity", this.GetType(), this, "OverVoltageSensitivity");
            }
        }
        /// <summary>
        /// Modifications the needed for kernel Project dev version 0.46 compatibity.
        /// </summary>
        public void ModifyForKernelProjectDevVersion0X46Compatibity()
        {
            // mdify object for ElectricalProject project dev version 46
            AbstractAssemblyResources a = ElectricalEquipmentResources.Instance;

            // Same repair as above for the voltage-drop-high-is-error flag, for projects saved
            // before it existed; calling it more than once has no further effect.
            if (this.voltageDropHighIsError == null)
            {
                // Key and name must stay equal to those in BuildProperties.
                this.VoltageDropHighIsError = new BooleanElectricalProperty(a, "EC.CMP.ATT.VoltageDropHighIsError", this.GetType(), this, "VoltageDropHighIsError");
            }
        }
    }
}
