using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// Base passive load component.
    /// </summary>
    [Serializable]
    public abstract class PassiveLoad : AbstractPassiveLoad, IPolaritySource, IContainsMotor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PassiveLoad"/> class.
        /// </summary>
        protected PassiveLoad()
            : base()
        {
            // Passive loads are included in the impedance calculation.
            ImpedanceNeeded = true;
        }
        #endregion
    }
}
