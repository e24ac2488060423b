namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.Tools
{
    using System.Windows.Forms;
    using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC;
    using Syncfusion.Windows.Forms.Diagram;

    /// <summary>
    /// A custom zoom tool allowing us to use our own interactions.
    /// </summary>
    public class SRPZoomTool : ZoomTool
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SRPZoomTool"/> class.
        /// </summary>
        /// <param name="controller">The controller the tool is dealing with.</param>
        public SRPZoomTool(SRPController controller)
            : base(controller)
        {
        }

        /// <summary>
        /// Captures MouseDown event.
        /// </summary>
        /// <param name="evtArgs">Holds data about System=Mouse=Event and the coordinates of the mouse.</param>
        /// <returns>
        /// Next tool, considering results of a MouseDown event.
        /// </returns>
        public override Tool ProcessMouseDown(MouseEventArgs evtArgs)
        {
            // The right button is ignored so it does not zoom.
            if (evtArgs.Button != MouseButtons.Right)
            {
                return base.ProcessMouseDown(evtArgs);
            }

            return this;
        }

        /// <summary>
        /// Captures MouseUp event.
        /// </summary>
        /// <param name="evtArgs">Holds data about System=Mouse=Event and the coordinates of the mouse.</param>
        /// <returns>
        /// The next tool, considering results of a MouseUp event.
        /// </returns>
        public override Tool ProcessMouseUp(MouseEventArgs evtArgs)
        {
            if (evtArgs.Button != MouseButtons.Right)
            {
                return base.ProcessMouseUp(evtArgs);
            }

            return this;
        }

        /// <summary>
        /// Captures MouseMove event.
        /// </summary>
        /// <param name="evtArgs">Holds data about System=Mouse=Event and the coordinates of the mouse.</param>
        /// <returns>
        /// The next tool, considering results of a MouseMove event.
        /// </returns>
        public override Tool ProcessMouseMove(MouseEventArgs evtArgs)
        {
            // Mouse moves are never passed to the base tool, so dragging has no effect while
            // zooming.
            return this;
        }

        /// <summary>
        /// Forces the tool cursor to be the expected one, in the current context.
        /// </summary>
        public void ForceRefreshCursor()
        {
            // This resets the cursor to the action cursor, for example after the mouse context
            // changes.
            this.CurrentCursor = this.ActionCursor;
        }
    }
}
