using JaldeMex.CustomerSoftware.Kernel.ElectricalResources;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for all element could own a default box component  
    /// </summary>
    public interface IDefaultBoxComponentOwner : IIdentifiable
    {
        /// <summary>
        /// The box component this owner falls back on by default. It can be reassigned.
        /// </summary>
        IBoxComponent DefaultBoxComponent { get; set; }
    }
}
