using System;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// delegate for getting the opposite connected component name of a connection portidentifier
    /// </summary>
    /// <param name="connectionPortIdentifier">connection port Identifier.</param>
    /// <returns>connected component name.</returns>
    public delegate string GetOppositeConnectedComponentName(Guid connectionPortIdentifier);   
}
