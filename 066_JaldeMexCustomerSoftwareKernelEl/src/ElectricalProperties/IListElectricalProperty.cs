using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties
{
    public interface IListElectricalProperty<T>
    {
        #region Properties
        /// <summary>
        /// Maps each value to a string; a Dictionary holds each key only once.
        /// </summary>
        Dictionary<T, string> ValueList { get; }
        #endregion
    }
}
