using System;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Dynamic Visual EarthConnectionTypeOf interface for the NetwokFeeder types.
    /// Modify Visual EarthConnectionTypeOf should implement this interface
    /// </summary>
    internal interface ISRPDynamicEarthConnectionTypeOfVisual
    {
        /// <summary>
        /// Apply a new ISRPVisual to the node
        /// </summary>
        /// <param name="visualEarthConnectionTypeOfType">Earth Connection Type.</param>
        void ApplyVisualType(VisualEarthConnectionTypeOfTypes visualEarthConnectionTypeOfType);

    }
}
