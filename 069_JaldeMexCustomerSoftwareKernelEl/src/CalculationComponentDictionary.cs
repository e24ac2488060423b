using System;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalNetworkCalculation
{
    /// <summary>
    /// Dictionary of calculation components keyed by the Guid of their network component.
    /// </summary>
    [Serializable]
    public class CalculationComponentDictionary : Dictionary<Guid, CalculationComponent>
    {
    }
}
