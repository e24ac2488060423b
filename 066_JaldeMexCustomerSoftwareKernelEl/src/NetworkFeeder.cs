using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Base network feeder component.
    /// </summary>
    [Serializable]
    public abstract class NetworkFeeder : PowerEquipment
    {
        /// <summary>
        /// Maximum Three Phase Short Circuit Current.
        /// </summary>
        private DoubleElectricalProperty ik3maxProperty;

        /// <summary>
        /// Minimum Three Phase Short Circuit Current.
        /// </summary>
        private DoubleElectricalProperty ik3minProperty;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkFeeder"/> class.
        /// </summary>
        protected NetworkFeeder()
            : base()
        {
            // Every network feeder takes part in the impedance calculation.
            ImpedanceNeeded = true;
        }
        #endregion

        #region Properties

        /// <summary>
        /// Maximum Three Phase Short Circuit Current.
        /// </summary>
        [PastedProperty]
        public DoubleElectricalProperty Ik3max
        {
            get { return ik3maxProperty; }
            // The setter is protected so that only derived feeders create the property. Ik3max
            // stays null until a subclass assigns it.
            protected set { ik3maxProperty = value; }
        }

        /// <summary>
        /// Minimum Three Phase Short Circuit Current.
        /// </summary>
        public DoubleElectricalProperty Ik3min
        {
            get { return ik3minProperty; }
            // Ik3min also stays null until a derived class assigns it.
            protected set { ik3minProperty = value; }
        }
        #endregion
    }
}
