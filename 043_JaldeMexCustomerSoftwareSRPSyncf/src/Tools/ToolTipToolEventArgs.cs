namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    using System;

    /// <summary>
    /// Provides data for the tool tip to display.
    /// </summary>
    public class ToolTipToolEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolTipToolEventArgs"/> class.
        /// </summary>
        /// <param name="toolTipText">Text to display in the tool tip.</param>
        public ToolTipToolEventArgs(string toolTipText)
        {
            // The text is stored unchanged, so handlers must cope with null or empty text.
            this.ToolTipText = toolTipText;
        }

        /// <summary>
        /// Gets the tool tip text.
        /// </summary>
        /// <value>The tool tip text.</value>
        public string ToolTipText { get; private set; }
    }
}
