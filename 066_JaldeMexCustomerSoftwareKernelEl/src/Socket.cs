using System;

using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.Neutral;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// 表示插座。
    /// </summary>
    [Serializable]
    public abstract class Socket : AbstractPassiveLoad, IPolaritySource
    {
        /// <summary>
        /// 初始化 <see cref="Socket"/> 类的新实例。
        /// </summary>
        protected Socket()
            : base()
        {
            // Sockets always request impedance data from the base component.
            this.ImpedanceNeeded = true;
        }
    }
}
