using System;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;


namespace JaldeMex.CustomerSoftware.Kernel.ElectricalManualChoiceController
{
    /// <summary>
    /// Basic list of electricalProperty to choose and result.
    /// </summary>
    public interface IOrderedElectricalPropertiesList
    {
        /// <summary>
        /// Electrical properties that are on Choose tab page, in the order as they are in the list.
        /// For ElectricalProperties that are not ManualChoice, the order of the parameter does not matters.
        /// </summary>
        ObservableCollection<ElectricalProperty> ChooseOrderList { get; }

        /// <summary>
        /// Check if all required properties are set.
        /// </summary>
        /// <returns></returns>
        Boolean CheckRequiredData();
    }
}
