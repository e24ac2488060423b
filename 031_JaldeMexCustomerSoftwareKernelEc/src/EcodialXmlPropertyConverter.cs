using System;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;

namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Converts one equipment's property for the network component with the given identifier into a
    /// result.
    /// </summary>
    public delegate EcodialXmlPropertyConverterResult EcodialXmlPropertyConverter(Guid electricalNetworkComponentIdentifier, IHasElectricalProperty hasElectricalProperty, EcodialXmlEquipment ecodialXmlEquipment);
}
