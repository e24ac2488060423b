using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.EuropeCenelec
{
    /// <summary>
    /// Represents asynchronous motor for Europe Cenelec.
    /// </summary>
    [Serializable]
    public class AsynchronousMotor : InternationalIec.AsynchronousMotor
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AsynchronousMotor"/> class.
        /// </summary>
        protected internal AsynchronousMotor()
        {
        }

        #endregion
    }
}
