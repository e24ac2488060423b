namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// To be implemented by node wanting to be considered tooltip owner for the diagram
    /// </summary>
    public interface IToolTipOwner
    {
        /// <summary>
        /// Gets the tooltip text
        /// </summary>
        string ToolTipText { get; }

        /// <summary>
        /// Gets show tooltip
        /// </summary>
        bool ShowToolTip { get; }
    }
}
