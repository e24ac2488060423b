namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Interface implemented by all drawing changing when changing select 
    /// </summary>
    public interface ISRPDrawingChangeWhenSelected
    {
        /// <summary>
        /// Gets or sets a value indicating whether this drawing is selected/activated
        /// </summary>
        bool Selected { get; set; }
    }
}
