using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;
using Rectangle = Syncfusion.Windows.Forms.Diagram.Rectangle;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <remarks>
    /// BOundable object used by the library
    /// </remarks>
    internal class SRPBoundRectangle : Rectangle, IBoundable
    {
        /// <summary>
        /// By default the rectangle counts toward the bounding box.
        /// </summary>
        private bool inbox = true;

        internal SRPBoundRectangle(SizeF size)
            : base(0, 0, size.Width, size.Height)
        {
            // The fill is made fully transparent through the alpha factor and the line is
            // transparent, so this background is invisible but still occupies the size given here.
            // It cannot be selected.
            Name = "Background";
            FillStyle.Color = Color.Azure;
            LineStyle.LineColor = Color.Transparent;
            EnableCentralPort = false;
            EditStyle.AllowSelect = false;
            FillStyle.ColorAlphaFactor = 0;
            PinPointOffset = new SizeF(0, 0);
        }

        internal SRPBoundRectangle(SRPBoundRectangle src)
            : base(src)
        {
            inbox = src.inbox;
        }

        public override object Clone()
        {
            return new SRPBoundRectangle(this);
        }

        public bool InBoundingBox
        {
            get { return inbox; }
            set { inbox = value; }
        }
    }
}
