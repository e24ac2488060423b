using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment
{
    /// <summary>
    /// 表示电力设备。
    /// </summary>
    [Serializable]
    public abstract class PowerEquipment : ElectricalComponent
    {
        /// <summary>
        /// 初始化 <see cref="PowerEquipment"/> 类的新实例。
        /// </summary>
        protected PowerEquipment()
            : base()
        {
        }
    }
}
