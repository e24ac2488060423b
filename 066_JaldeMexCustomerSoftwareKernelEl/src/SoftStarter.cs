using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Basic Soft Starter constructor
    /// </summary>
    [Serializable]
    public abstract class SoftStarter : PowerEquipment, IMotorCommand
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SoftStarter"/> class.
        /// </summary>
        protected SoftStarter()
            : base()
        {
            // A soft starter takes part in the impedance calculation, and its IsMotorCommand is
            // always true.
            ImpedanceNeeded = true;
        }
        #endregion

        /// <inheritdoc />
        public bool IsMotorCommand
        {
            get { return true; }
        }
    }
}
