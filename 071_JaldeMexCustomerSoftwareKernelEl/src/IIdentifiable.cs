using System;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalResources
{
    /// <summary>
    /// Implementers expose a read-only Guid identity.
    /// </summary>
    public interface IIdentifiable
    {
        Guid Id
        {
            get;
        }
    }
}
