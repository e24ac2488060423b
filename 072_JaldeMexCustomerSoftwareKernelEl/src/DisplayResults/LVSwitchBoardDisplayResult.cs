/*
 * Represents the display result for a low-voltage switchboard. It holds seven electrical property
 * objects built from one shared resource set, plus a plain string. The constructor builds those
 * properties before calling the inherited InitInputMode. The overridden factory gives the base
 * class a circuit-breaker exploitation mode result.
 */
namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    using System;
    using ElectricalEquipment.ElectricalProperties;
    using ElectricalResources.Neutral.Utilities;
    using Neutral.Utilities;

    [Serializable]
    public class LVSwitchBoardDisplayResult : DisplayResult
    {
        public LVSwitchBoardDisplayResult()
        {
            // The fields stay null until BuildProperties returns, so this call must run first for
            // the following call to see them.
            BuildProperties();

            InitInputMode ();
        }

        /// <summary>
        /// Each call returns a new ExploitationModeCircuitBreakerDisplayResult instance.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeCircuitBreakerDisplayResult ();
        }

        private void BuildProperties()
        {
            // Each property receives the same resources instance, a resource key, this type, this
            // owner and the name of the public property that exposes it.
            AbstractAssemblyResources resources = DisplayResultResources.Instance;

            rating = new DoubleElectricalProperty(resources, "ES.DPS.LVS.Rating", GetType(), this, "Rating");
            current = new DoubleElectricalProperty(resources, "ES.DPS.LVS.Current", GetType(), this, "Current");
            ik3max = new DoubleElectricalProperty(resources, "ES.DPS.LVS.Ik3Max", GetType(), this, "Ik3Max");
            // The name passed is "Ik1min", matching the public property rather than the ik1Min
            // field.
            ik1Min = new DoubleElectricalProperty(resources, "ES.DPS.LVS.Ik1min", GetType(), this, "Ik1min");
            // The ifMin field is exposed through the property named If, so "If" is the name passed
            // here.
            ifMin = new DoubleElectricalProperty(resources, "ES.DPS.LVS.If", GetType(), this, "If");
            heatTag = new StringElectricalProperty(resources, "ES.DPS.LVS.HeatTag", GetType(), this, "HeatTag");
            // The resource key is spelled "Gateway", but the name passed matches the GateWay
            // property.
            gateWay = new StringElectricalProperty(resources, "ES.DPS.LVS.Gateway", GetType(), this, "GateWay");
        }

        #region Public properties

        private DoubleElectricalProperty ik3max;

        private DoubleElectricalProperty ik1Min;

        private DoubleElectricalProperty ifMin;

        private StringElectricalProperty heatTag;

        private StringElectricalProperty gateWay;

        private DoubleElectricalProperty rating;

        private DoubleElectricalProperty current;

        /// <summary>
        /// Rating and Current are get-only and keep the constructor's instances, while the other
        /// five properties can be replaced through their setters.
        /// </summary>
        public DoubleElectricalProperty Rating
        {
            get
            {
                return rating;
            }
        }

        public DoubleElectricalProperty Current
        {
            get
            {
                return current;
            }
        }

        public DoubleElectricalProperty Ik3Max
        {
            get
            {
                return ik3max;
            }
            set
            {
                ik3max = value;
            }
        }

        public DoubleElectricalProperty Ik1min
        {
            get
            {
                return ik1Min;
            }
            set
            {
                ik1Min = value;
            }
        }

        public DoubleElectricalProperty If
        {
            get
            {
                return ifMin;
            }
            set
            {
                ifMin = value;
            }
        }

        /// <summary>
        /// Of these properties, only HeatTag carries PastedProperty.
        /// </summary>
        [PastedProperty]
        public StringElectricalProperty HeatTag
        {
            get
            {
                return heatTag;
            }
            set
            {
                heatTag = value;
            }
        }

        public StringElectricalProperty GateWay
        {
            get
            {
                return gateWay;
            }
            set
            {
                gateWay = value;
            }
        }

        /// <summary>
        /// BuildProperties does not set Supervisory, so it starts as null.
        /// </summary>
        public string Supervisory {get; set; }
        #endregion
    }
}
