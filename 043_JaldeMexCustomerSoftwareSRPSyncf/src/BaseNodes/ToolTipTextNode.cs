using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using Syncfusion.Windows.Forms.Diagram;


namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Customized TextNode to adapt it to our specific need -> ability to catch mouse and client area events
    /// </summary>
    [Serializable]
    public class ToolTipTextNode : SRPRectangleRoundedTextNode
    {
        /// <summary>Raised when the mouse enters the visible node</summary>
        public event EventHandler<EventArgs> MouseEnter;

        /// <summary>
        /// This is raised when the mouse leaves the node, and only while the node is visible.
        /// </summary>
        public event EventHandler<EventArgs> MouseLeave;

        /// <summary>Initializes a new instance of the Node class</summary>
        /// <param name="text">Text to initially display on the node.</param>
        public ToolTipTextNode(string text) : base(text)
        {


        }

        public ToolTipTextNode(string text, RectangleF rectBounds) : base(text, rectBounds)
        {

        }

        public ToolTipTextNode(string text, RectangleF rectBounds, MeasureUnits measureUnits) : base(text, rectBounds, measureUnits)
        {

        }

        /// <summary>
        /// Instances restored through this constructor start without Text, because the base class
        /// does not serialize it.
        /// </summary>
        protected ToolTipTextNode(SerializationInfo info, StreamingContext context) : base(info, context)
        {

        }

        public ToolTipTextNode(ToolTipTextNode src) : base(src)
        {

        }

        public override object Clone()
        {
            return new ToolTipTextNode(this);
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// The base handler is not called, so base-class enter handling is skipped.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e)
        {
            if (this.Visible && MouseEnter != null)
                this.MouseEnter(this, e);
        }

        /// <summary>
        /// The base handler is not called here either, so base-class leave handling is skipped.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            if (this.Visible && MouseLeave != null)
                this.MouseLeave(this, e);
        }
    }

}
