using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using FontStyle = Syncfusion.Windows.Forms.Diagram.FontStyle;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>Customized TextNode with a Round Corner.</summary>
    [Serializable]
    public class SRPRectangleRoundedTextNode : TextNode
    {
        /// <summary>
        /// The font and fill brush are static, so every rounded text node shares them, and no
        /// instance disposes them.
        /// </summary>
        static private Font srpTextNodeFont = initFont();
        static private Brush srpTextNodeFillBrush = initFillBrush();

        /// <summary>
        /// This is the corner radius in the node's units. CreateRoundRectanglePath clamps it to
        /// half the shorter side, so a very small node still gets a valid path.
        /// </summary>
        static private int radius = 2;
        /// <summary>
        /// The margin is zero, so the bounds start at the origin. A non-zero value shifts the box
        /// by half the margin on each side, for example a margin of 4 gives an origin of (-2, -2).
        /// </summary>
        static private float margin = 0f;

        /// <summary>
        /// This is the minimum box width. The box grows past it when the measured text is wider,
        /// and it stays 0 when the node is built without bounds.
        /// </summary>
        private float defaultWidth;
        private RectangleF rectanglePathBounds;
        private String internalText;
        /// <summary>
        /// The rounded path is built on the first Render and reused after that. UpdateBounds
        /// discards it so the next Render rebuilds it at the new size.
        /// </summary>
        private GraphicsPath roundRectanglePathCache;

        public static Font SrpTextNodeFont
        {
            get { return SRPRectangleRoundedTextNode.srpTextNodeFont; }
        }

        public static Brush SrpTextNodeFillBrush
        {
            get { return SRPRectangleRoundedTextNode.srpTextNodeFillBrush; }
        }

        public RectangleF RectanglePathBounds
        {
            get { return rectanglePathBounds; }
        }

        /// <summary>
        /// This hides TextNode.Text, so the text stored here is the text measured and drawn, not
        /// the base node's own text. The serialization constructor leaves it null.
        /// </summary>
        new public String Text
        {
            get { return internalText; }
            set { internalText = value; }
        }

        static private Brush initFillBrush()
        {
            return new SolidBrush(Color.FromArgb(255, Color.Black));
        }

        static private Font initFont()
        {
            FontStyle fs = new FontStyle();
            fs.Family = "arial";
            fs.Unit = MeasureUnits.Point;
            fs.MeasureUnit = MeasureUnits.Point;
            fs.Size = 9.0f;
            return fs.CreateFont();
        }

        /// <summary>Initializes a new instance of the Node class</summary>
        /// <param name="text">Text to initially display on the node.</param>
        public SRPRectangleRoundedTextNode(string text)
            : base(text)
        {
            PinPointOffset = new SizeF();
        }


        /// <summary>
        /// The given bounds become both the hit-test path bounds and the minimum width.
        /// </summary>
        public SRPRectangleRoundedTextNode(string text, RectangleF rectBounds)
            : base(text, rectBounds)
        {
            PinPointOffset = new SizeF();
            rectanglePathBounds = rectBounds;
            defaultWidth = rectBounds.Width;
        }

        public SRPRectangleRoundedTextNode(string text, RectangleF rectBounds, MeasureUnits measureUnits)
            : base(text, rectBounds, measureUnits)
        {
            PinPointOffset = new SizeF();
            rectanglePathBounds = rectBounds;
            defaultWidth = rectBounds.Width;
        }

        protected SRPRectangleRoundedTextNode(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        /// <summary>
        /// The text and the cached path are not copied. A clone shows nothing until its Text is
        /// set, and it builds its own path.
        /// </summary>
        public SRPRectangleRoundedTextNode(SRPRectangleRoundedTextNode src)
            : base(src)
        {
            rectanglePathBounds = src.RectanglePathBounds;
            defaultWidth = src.defaultWidth;
        }

        public override object Clone()
        {
            return new SRPRectangleRoundedTextNode(this);
        }


        public override void UpdateReferences(IServiceReferenceProvider provider)
        {

        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Path bounds come from the stored rectangle rather than the base shape, so hit testing
        /// follows UpdateBounds.
        /// </summary>
        protected override RectangleF GetPathBounds()
        {
            return RectanglePathBounds;
        }

        /// <summary>
        /// An empty or null Text draws nothing, not even the white box.
        /// </summary>
        protected override void Render(Graphics gfx)
        {
            if (!string.IsNullOrEmpty(this.Text))
            {
                SizeF textSize = gfx.MeasureString(this.Text, SrpTextNodeFont);
                // The cached path keeps its first size. A later change to Text only resizes the
                // box after UpdateBounds has cleared the cache.
                if (roundRectanglePathCache == null)
                    roundRectanglePathCache = CreateRoundRectanglePath(new RectangleF(-margin / 2, -margin / 2, Math.Max(defaultWidth + margin, textSize.Width + margin), textSize.Height), radius);
                gfx.FillPath(Brushes.White, roundRectanglePathCache);
                gfx.DrawPath(Pens.LightGray, roundRectanglePathCache);

                gfx.DrawString(this.Text, SrpTextNodeFont, SrpTextNodeFillBrush, new PointF(0, 0));
            }
        }

        /// <summary>
        /// This recomputes size and hit region from the current Text and must be called after Text
        /// changes. Graphics.FromHwnd(IntPtr.Zero) gives a screen context to measure with when no
        /// paint Graphics is available.
        /// </summary>
        public void UpdateBounds()
        {
            using (Graphics gfx = Graphics.FromHwnd(IntPtr.Zero))
            {
                SizeF textSize = gfx.MeasureString(Text, SrpTextNodeFont);
                // The width is the larger of the default width and the text width. For example, a
                // default of 50 and text 72 wide gives 72, and text 30 wide gives 50.
                rectanglePathBounds = new RectangleF(-margin / 2, -margin / 2, Math.Max(defaultWidth + margin, textSize.Width + margin), textSize.Height + margin);
                Size = rectanglePathBounds.Size;
                // The hit-test region cache is replaced directly so that hit tests use the new
                // bounds.
                if (m_rgnCache != null)
                {
                    foreach (Region oldRegion in m_rgnCache)
                    {
                        if (oldRegion != null)
                            oldRegion.Dispose();
                    }
                }
                m_rgnCache = new Region[] { new Region(rectanglePathBounds) };
                if (roundRectanglePathCache != null)
                {
                    roundRectanglePathCache.Dispose();
                    roundRectanglePathCache = null;
                }
            }
        }

        /// <summary>
        /// This builds a closed path clockwise from the top-left corner, using a quarter arc in
        /// each corner. Negative sizes are flipped to positive first.
        /// </summary>
        static GraphicsPath CreateRoundRectanglePath(RectangleF rect, float fCurveRadius)
        {
            float fCurveLimit;
            float fDiameter;
            RectangleF arc1;
            RectangleF arc2;
            RectangleF arc3;
            RectangleF arc4;
            GraphicsPath path = new GraphicsPath();


            fCurveLimit = rect.Width > rect.Height ? rect.Height : rect.Width;
            // The radius is clamped to half the shorter side. For example, a box 20 by 3 with
            // radius 2 uses 1.5, so opposite arcs never overlap.
            fCurveRadius = fCurveRadius > fCurveLimit / 2 ? fCurveLimit / 2 : fCurveRadius;
            if (rect.Width < 0)
            {
                rect.Width = Math.Abs(rect.Width);
                rect.X = rect.X - rect.Width;
            }
            if (rect.Height < 0)
            {
                rect.Height = Math.Abs(rect.Height);
                rect.Y = rect.Y - rect.Height;
            }
            fDiameter = fCurveRadius * 2;
            path.StartFigure();
            arc1 = new RectangleF(rect.X, rect.Y, fDiameter, fDiameter);
            arc2 = new RectangleF(rect.X, rect.Bottom - fDiameter, fDiameter, fDiameter);
            arc3 = new RectangleF(rect.Right - fDiameter, rect.Y, fDiameter, fDiameter);
            arc4 = new RectangleF(rect.Right - fDiameter, rect.Bottom - fDiameter, fDiameter, fDiameter);

            path.AddArc(arc1, 180, 90);
            path.AddArc(arc3, 270, 90);
            path.AddArc(arc4, 0, 90);
            path.AddArc(arc2, 90, 90);
            path.CloseFigure();
            return path;
        }

    }
}
