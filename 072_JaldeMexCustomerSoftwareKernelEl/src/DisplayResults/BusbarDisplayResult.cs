using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral.Utilities;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults
{
    /// <summary>
    /// The electrical solution data needed for busbar feeder display.
    /// </summary>
    [Serializable]
    public class BusbarDisplayResult : DisplayResult
    {
        private DoubleElectricalProperty ib;
        private DoubleElectricalProperty ifCurrent;
        private DoubleElectricalProperty if2MinCurrent;
        private DoubleElectricalProperty ik1min;
        private DoubleElectricalProperty ik3max;

        public DoubleElectricalProperty Ib
        {
            get { return ib; }
            set { ib = value; }
        }

        /// <summary>
        /// Returns the min value of phase-neutral and line-line fault currents.
        /// </summary>
        public DoubleElectricalProperty Ik1min
        {
            get { return ik1min; }
            set { ik1min = value; }
        }

        /// <summary>
        /// Returns the max value of solid three phase fault currents
        /// (three phases to ground for balanced systems, three phases).
        /// </summary>
        public DoubleElectricalProperty Ik3max
        {
            get { return ik3max; }
            set { ik3max = value; }
        }

        public DoubleElectricalProperty IfCurrent
        {
            get { return ifCurrent; }
            set { ifCurrent = value; }
        }

        public DoubleElectricalProperty If2MinCurrent
        {
            get { return if2MinCurrent; }
            set { if2MinCurrent = value; }
        }

        /// <summary>
        /// Builds a new instance of the object.
        /// </summary>
        public BusbarDisplayResult()
        {
            // Properties are built before InitInputMode runs, so input-mode setup can reach all
            // five current properties; swapping the two calls would leave them null at that point.
            BuildProperties();
            InitInputMode();
        }

        #region IDisplayResult overrides

        /// <summary>
        /// Busbar results use the plain exploitation-mode result; no busbar-specific subclass is
        /// created here.
        /// </summary>
        protected override ExploitationModeDisplayResult CreateExploitationModeDisplayResult()
        {
            return new ExploitationModeDisplayResult();
        }

        private void BuildProperties()
        {
            // All five properties share the one DisplayResultResources instance, and each resource
            // key carries the "ES.DPS.BB." prefix.
            DisplayResultResources displayResultResources = DisplayResultResources.Instance;

            // Each property is given its resource key, the runtime type, this owner and the public
            // property name; the name string matches the property exposing the field.
            ib = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.BB.Ib",
                GetType(),
                this,
                "Ib");

            ik1min = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.BB.Ik1min",
                GetType(),
                this,
                "Ik1min");
            ik3max = new DoubleElectricalProperty(displayResultResources,
               "ES.DPS.BB.Ik3max",
               GetType(),
               this,
               "Ik3max");
            ifCurrent = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.BB.IfCurrent",
                GetType(),
                this,
                "IfCurrent");
            if2MinCurrent = new DoubleElectricalProperty(displayResultResources,
                "ES.DPS.BB.If2MinCurrent",
                GetType(),
                this,
                "If2MinCurrent");
        }

        #endregion
    }

}
