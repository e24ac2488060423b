using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using Syncfusion.Windows.Forms.Diagram;

using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    [Serializable]
    public class SRPMotorLoadDDROwner : SRPComponent, ISRPDynamicDDRVisual, ISRPDynamicUpstreamProtectionVisual, ISRPDynamicContactorVisual, ISRPDynamicReversingVisual, ISRPDynamicMotorStarterTypeOfVisual
    {
        private const float DDROFFSET = 50;
        private const float DDRLINEHOFFSET = 4;
        private const float DDRLINEVOFFSET = 2;
        private const float DDRARROWSIZE = 4;

        private const float DDREllipseWidth = 8 * 2;
        private const float DDREllipseHeight = 8;

        private VisualDDRTypes visualDDRType;
        private VisualUpstreamProtectionTypes visualUpstreamProtectionType;
        private VisualContactorTypes visualContactorType;
        private VisualReversingTypes visualReversingType;

        private PointF ddrOrigin;
        private bool isFuse;
        private VisualMotorStarterTypes visualMotorStarterType;

        private static PointF[] triangle1;

        public SRPMotorLoadDDROwner(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, bool isFuse, bool hasFakeEnding, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0, isInHorizontalCircuit)
        {
            this.HasFakeEnding = hasFakeEnding;
            this.isFuse = isFuse;
            // Disconnector anchor: horizontal centre, 5/12 of the height. For a 40 x 60 symbol
            // this gives (20, 25), and a fuse moves it up to (20, 5).
            this.ddrOrigin = new PointF(size.Width / 2, size.Height / 2 * 5 / 6);

            if (this.isFuse)
            {
                // The fuse body takes the middle of the symbol, so the disconnector mark is raised
                // 20 units to stay clear of it.
                this.ddrOrigin = new PointF(this.ddrOrigin.X, this.ddrOrigin.Y - 20);
            }

            triangle1 = new PointF[3] { 
				                              new PointF( this.ddrOrigin.X - DDRLINEHOFFSET, this.ddrOrigin.Y - size.Height * 1 / 3),
				                              new PointF( this.ddrOrigin.X -(DDROFFSET/2) + DDRLINEHOFFSET, this.ddrOrigin.Y - DDRARROWSIZE),
				                              new PointF( this.ddrOrigin.X -(DDROFFSET/2) + DDRLINEHOFFSET, this.ddrOrigin.Y + DDRARROWSIZE)
			                              };

        }


        public SRPMotorLoadDDROwner(SRPMotorLoadDDROwner source)
            : this(source, true)
        {
        }

        /// <summary>
        /// When complete is false, the base is told to copy only part of its state; PartialClone
        /// relies on this. All the mark types and the anchor are copied in both cases.
        /// </summary>
        public SRPMotorLoadDDROwner(SRPMotorLoadDDROwner source, bool complete)
            : base(source, complete)
        {
            this.ddrOrigin = source.ddrOrigin;
            this.visualDDRType = source.visualDDRType;
            this.visualUpstreamProtectionType = source.visualUpstreamProtectionType;
            this.visualContactorType = source.visualContactorType;
            this.visualReversingType = source.visualReversingType;
            this.visualMotorStarterType = source.visualMotorStarterType;
            this.isFuse = source.isFuse;

        }

        protected SRPMotorLoadDDROwner(SerializationInfo info, StreamingContext context) : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "SRPMotorLoadDDROwner.ddrOrigin": this.ddrOrigin = (PointF)entry.Value; break;
                    case "SRPMotorLoadDDROwner.isFuse": this.isFuse = (bool)entry.Value; break;
                    case "SRPMotorLoadDDROwner.visualDDRType": this.visualDDRType = (VisualDDRTypes)entry.Value; break;
                    case "SRPMotorLoadDDROwner.visualUpstreamProtectionType": this.visualUpstreamProtectionType = (VisualUpstreamProtectionTypes)entry.Value; break;
                    case "SRPMotorLoadDDROwner.visualContactorType": this.visualContactorType = (VisualContactorTypes)entry.Value; break;
                    case "SRPMotorLoadDDROwner.visualReversingType": this.visualReversingType = (VisualReversingTypes)entry.Value; break;
                    case "SRPMotorLoadDDROwner.visualMotorStarterType": this.visualMotorStarterType = (VisualMotorStarterTypes)entry.Value; break;
                }
            }
        }

        #region ISRPDynamicDDRVisual
        public void ApplyVisualType(VisualDDRTypes visualDDRType)
        {
            if (this.visualDDRType != visualDDRType)
            {
                this.visualDDRType = visualDDRType;
                // Clearing the region cache makes the shape rebuild its bounds with the new mark.
                // Flagging the root marks the diagram as changed. Both happen only when the type
                // actually differs, so re-applying the same value does not mark the diagram
                // modified.
                this.m_rgnCache = null;
                if (this.Root != null)
                    this.Root.Modified = true;
            }
        }
        #endregion ISRPDynamicDDRVisual

        #region ISRPDynamicUpstreamProtectionVisual
        public void ApplyVisualType(VisualUpstreamProtectionTypes visualUpstreamProtectionType)
        {
            if (this.visualUpstreamProtectionType != visualUpstreamProtectionType)
            {
                this.visualUpstreamProtectionType = visualUpstreamProtectionType;
                this.m_rgnCache = null;
                if (this.Root != null)
                    this.Root.Modified = true;
            }
        }
        #endregion ISRPDynamicUpstreamProtectionVisual

        #region ISRPDynamicContactorVisual
        public void ApplyVisualType(VisualContactorTypes visualContactorType)
        {
            if (this.visualContactorType != visualContactorType)
            {
                this.visualContactorType = visualContactorType;
                this.m_rgnCache = null;
                if (this.Root != null)
                    this.Root.Modified = true;
            }
        }
        #endregion ISRPDynamicContactorVisual

        #region ISRPDynamicReversingVisual
        public void ApplyVisualType(VisualReversingTypes visualReversingType)
        {
            if (this.visualReversingType != visualReversingType)
            {
                this.visualReversingType = visualReversingType;
                this.m_rgnCache = null;
                if (this.Root != null)
                    this.Root.Modified = true;
            }
        }
        #endregion ISRPDynamicReversingVisual

        protected override void AccumulateRefreshRect(ref RectangleF rcRefresh)
        {
            base.AccumulateRefreshRect(ref rcRefresh);
            // Marks are drawn to the right of the centre line (up to about +37 for the star-delta
            // contacts). The refresh area is widened by DDROFFSET (50) so those marks get
            // repainted and are not left as stale pixels.
            rcRefresh.Width += DDROFFSET;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SRPMotorLoadDDROwner.ddrOrigin", this.ddrOrigin);
            info.AddValue("SRPMotorLoadDDROwner.isFuse", this.isFuse);
            info.AddValue("SRPMotorLoadDDROwner.visualDDRType", this.visualDDRType);
            info.AddValue("SRPMotorLoadDDROwner.visualUpstreamProtectionType", this.visualUpstreamProtectionType);
            info.AddValue("SRPMotorLoadDDROwner.visualContactorType", this.visualContactorType);
            info.AddValue("SRPMotorLoadDDROwner.visualReversingType", this.visualReversingType);
            info.AddValue("SRPMotorLoadDDROwner.visualMotorStarterType", this.visualMotorStarterType);
        }

        public override object Clone()
        {
            return new SRPMotorLoadDDROwner(this);
        }

        public override object PartialClone()
        {
            return new SRPMotorLoadDDROwner(this, false);
        }

        #region Rendering

        private Pen pen;
        private SolidBrush brush;

        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);

            // The pen and brush are created on first render and reused. Dispose releases them.
            if (this.pen == null)
            {
                this.pen = LineStyle.CreatePen();
            }
            // The pen is kept between renders, but each section below changes its width (1 or 2).
            // Width and colour are reset at the start so every render starts from the same state
            // and follows the current line colour.
            this.pen.Width = 1;
            this.pen.Color = LineStyle.LineColor;

            if (this.brush == null)
            {
                this.brush = new SolidBrush(this.pen.Color);
            }
            // The brush fills the arrowheads in the same colour as the lines.
            this.brush.Color = this.pen.Color;

            #region DDR visual
            switch (this.visualDDRType)
            {
                case VisualDDRTypes.DDR:
                    {
                        SizeF size = this.Size;
                        // The height of the dashed link is derived from the symbol height. For a
                        // height of 60, DDRHOFFSET is 30 and the rise is 30 / 3 = 10 above the
                        // ellipse centre.
                        float DDRHOFFSET = size.Height / 2;

                        if (ComponentType == SRPComponentTypes.FuseCombinationUnit || ComponentType == SRPComponentTypes.MotorLoadCircuitBreaker)
                        {
                            // Fuse and circuit-breaker variants halve the offset, so the link
                            // rises half as far (5 instead of 10 for a height of 60).
                            DDRHOFFSET = DDRHOFFSET / 2;
                        }

                        // Ellipse of 16 x 8 centred on the anchor.
                        gfx.DrawEllipse(this.pen, new RectangleF(this.ddrOrigin.X - DDREllipseWidth / 2, this.ddrOrigin.Y - DDREllipseHeight / 2, DDREllipseWidth, DDREllipseHeight));

                        // The dash style is saved and restored so the conductor lines drawn later
                        // stay solid.
                        DashStyle dashStyle = this.pen.DashStyle;
                        this.pen.DashStyle = DashStyle.Dash;
                        // Dashed link: from the ellipse's right edge out to X + 12, then up, then
                        // back left to the centre axis, where the arrowhead points at the
                        // conductor.
                        gfx.DrawLine(this.pen, new PointF(this.ddrOrigin.X + DDREllipseWidth / 2, this.ddrOrigin.Y), new PointF(this.ddrOrigin.X + 4 + 8, this.ddrOrigin.Y));
                        float distTofix = 0;
                        // With a fuse, the rise is reduced by 7 units.
                        if (this.isFuse)
                            distTofix = 7;

                        gfx.DrawLine(this.pen, new PointF(this.ddrOrigin.X + 4 + 8, this.ddrOrigin.Y), new PointF(this.ddrOrigin.X + 4 + 8, this.ddrOrigin.Y - (DDRHOFFSET / 3 - distTofix)));
                        gfx.DrawLine(this.pen, new PointF(this.ddrOrigin.X + 4 + 8, this.ddrOrigin.Y - (DDRHOFFSET / 3 - distTofix)), new PointF(this.ddrOrigin.X, this.ddrOrigin.Y - (DDRHOFFSET / 3  - distTofix)));

                        this.pen.DashStyle = dashStyle;

                        // Arrowhead: tip 4 units left of the axis, base 4 units tall on the axis,
                        // at the top of the dashed link.
                        triangle1 = new PointF[3] { 
				                              new PointF( this.ddrOrigin.X - 4, this.ddrOrigin.Y - (DDRHOFFSET/3 - distTofix)), 
				                              new PointF( this.ddrOrigin.X, this.ddrOrigin.Y - (DDRHOFFSET/3 - distTofix) + 2 ),
				                              new PointF( this.ddrOrigin.X, this.ddrOrigin.Y - (DDRHOFFSET/3 - distTofix) - 2 ) 
			                              };

                        gfx.FillClosedCurve(this.brush, triangle1);
                    }
                    break;
            }
            #endregion DDR visual

            #region Upstream protection visual
            // The main conductor is drawn 2 wide. Sections below that set width 1 for small
            // circles must set 2 again before drawing further conductor lines.
            this.pen.Width = 2;
            switch (this.visualUpstreamProtectionType)
            {
                case VisualUpstreamProtectionTypes.ThermalRelay:
                    // Thermal relay: the conductor between 1/2 and 3/4 of the height detours right by a
                    // quarter of the width. It leaves 7 units below the start and comes back 7
                    // units above the end, so the ends still meet the conductor.
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height / 2), new PointF(Size.Width / 2, Size.Height / 2 + 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height / 2 + 7), new PointF(Size.Width / 2 + Size.Width / 4, Size.Height / 2 + 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + Size.Width / 4, Size.Height / 2 + 7), new PointF(Size.Width / 2 + Size.Width / 4, Size.Height * 3 / 4 - 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height * 3 / 4 - 7), new PointF(Size.Width / 2 + Size.Width / 4, Size.Height * 3 / 4 - 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height * 3 / 4 - 7), new PointF(Size.Width / 2, Size.Height * 3 / 4));
                    break;

                default:
                    // Without a lock, a straight conductor runs from 1/2 to 3/4 of the height.
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height / 2), new PointF(Size.Width / 2, Size.Height * 3 / 4));
                    break;
            }
            #endregion Upstream protection visual

            #region Contactor visual
            switch (this.visualContactorType)
            {
                // Contactor: the lower quarter is split into two fixed 7-unit stubs joined by an
                // open contact. The contact is a diagonal drawn from the quarter-width point.
                case VisualContactorTypes.Contactor:
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height * 3 / 4), new PointF(Size.Width / 2, Size.Height * 3 / 4 + 7));
                    gfx.DrawLine(pen, new PointF(Size.Width * 1 / 4, Size.Height * 3 / 4 + 7), new PointF(Size.Width / 2, Size.Height - 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height - 7), new PointF(Size.Width / 2, Size.Height));

                    // The width is left at 1 after this case. Sections after it set 2 themselves
                    // before drawing lines.
                    pen.Width = 1;

                    // A 4 x 4 circle marks the contact pivot at the top of the lower stub.
                    gfx.DrawEllipse(pen, new RectangleF(Size.Width / 2 - 2, Size.Height * 3 / 4 + 7, 4, 4));
                    break;
                default:
                    // Without a contactor, the conductor runs straight to the bottom edge.
                    gfx.DrawLine(pen, new PointF(Size.Width / 2, Size.Height * 3 / 4), new PointF(Size.Width / 2, Size.Height));
                    break;
            }
            #endregion Contactor visual

            #region Reversing visual
            switch (this.visualReversingType)
            {
                // The reversing contact repeats the contactor drawing shifted 15 units right.
                // There is no default case, so nothing is drawn when reversing is off.
                case VisualReversingTypes.Reversing:
                    pen.Width = 2;
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 15, Size.Height * 3 / 4), new PointF(Size.Width / 2 + 15, Size.Height * 3 / 4 + 7));
                    gfx.DrawLine(pen, new PointF(Size.Width * 1 / 4 + 15, Size.Height * 3 / 4 + 7), new PointF(Size.Width / 2 + 15, Size.Height - 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 15, Size.Height - 7), new PointF(Size.Width / 2 + 15, Size.Height));

                    pen.Width = 1;

                    gfx.DrawEllipse(pen, new RectangleF(Size.Width / 2 - 2 + 15, Size.Height * 3 / 4 + 7, 4, 4));
                    break;
            }
            #endregion Reversing visual

            #region MotorStarterType visual
            switch (this.visualMotorStarterType)
            {
                // Star-delta reversing: contacts at +15 and +35, a short bar across the top of the
                // +35 contact, a link back to the main conductor, and a dashed interlock with an
                // arrow between the two contacts.
                case VisualMotorStarterTypes.StarDelta: // what 089 sends for the kernel's star-delta start (StarDeltaAuto)
                case VisualMotorStarterTypes.Reversing_StarDeltaStarter:
                    pen.Width = 2;
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 15, Size.Height * 3 / 4), new PointF(Size.Width / 2 + 15, Size.Height * 3 / 4 + 7));
                    gfx.DrawLine(pen, new PointF(Size.Width * 1 / 4 + 15, Size.Height * 3 / 4 + 7), new PointF(Size.Width / 2 + 15, Size.Height - 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 15, Size.Height - 7), new PointF(Size.Width / 2 + 15, Size.Height));

                    pen.Width = 1;

                    gfx.DrawEllipse(pen, new RectangleF(Size.Width / 2 - 2 + 15, Size.Height * 3 / 4 + 7, 4, 4));

                    pen.Width = 2;

                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 35, Size.Height * 3 / 4), new PointF(Size.Width / 2 + 35, Size.Height * 3 / 4 + 7));
                    gfx.DrawLine(pen, new PointF(Size.Width * 1 / 4 + 35, Size.Height * 3 / 4 + 7), new PointF(Size.Width / 2 + 35, Size.Height - 7));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 35, Size.Height - 7), new PointF(Size.Width / 2 + 35, Size.Height));

                    // A 4-unit horizontal bar across the top of the +35 contact.
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 35 - 2, Size.Height * 3 / 4), new PointF(Size.Width / 2 + 35 + 2, Size.Height * 3 / 4));

                    pen.Width = 1;

                    gfx.DrawEllipse(pen, new RectangleF(Size.Width / 2 - 2 + 35, Size.Height * 3 / 4 + 7, 4, 4));

                    pen.Width = 2;
                    // Joins the +15 contact to the main conductor at 3/4 height.
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 15, Size.Height * 3 / 4), new PointF(Size.Width / 2, Size.Height * 3 / 4));

                    DashStyle dashStyle = this.pen.DashStyle;
                    this.pen.DashStyle = DashStyle.Dash;

                    pen.Width = 1;
                    // The dashed interlock is drawn in two pieces, 9 units above the bottom,
                    // leaving a gap from +20 to +25 for the arrow.
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 15, Size.Height - 9), new PointF(Size.Width / 2 + 20, Size.Height - 9));
                    gfx.DrawLine(pen, new PointF(Size.Width / 2 + 25, Size.Height - 9), new PointF(Size.Width / 2 + 33, Size.Height - 9));

                    this.pen.DashStyle = dashStyle;
                    pen.Width = 1;

                    triangle1 = new PointF[4] { 
				                              new PointF( Size.Width / 2 + 20, Size.Height - 9), 
				                              new PointF( Size.Width / 2 + 25, Size.Height - 6 ),
				                              new PointF( Size.Width / 2 + 25, Size.Height - 12 ),
				                              new PointF( Size.Width / 2 + 20, Size.Height - 9) 
			                              };

                    // The five points trace a downward triangle and run over its first edge again,
                    // so the outline is stroked closed with DrawLines.
                    triangle1 = new PointF[5] { 
                                                  new PointF( Size.Width / 2 + 18, Size.Height - 12), 
                                                  new PointF( Size.Width / 2 + 26, Size.Height - 12),
                                                  new PointF( Size.Width / 2 + 22, Size.Height - 6 ),
                                                  new PointF( Size.Width / 2 + 18, Size.Height - 12 ),
                                                  new PointF( Size.Width / 2 + 26, Size.Height - 12 )
                                              };

                    gfx.DrawLines(pen, triangle1);

                    break;
            }
            #endregion MotorStarterType visual
        }
        #endregion Rendering

        #region ISRPDynamicMotorStarterTypeOfVisual
        public void ApplyVisualType(VisualMotorStarterTypes visualMotorStarterTypes)
        {
            if (this.visualMotorStarterType != visualMotorStarterTypes)
            {
                this.visualMotorStarterType = visualMotorStarterTypes;
                this.m_rgnCache = null;
                if (this.Root != null)
                    this.Root.Modified = true;
            }
        }
        #endregion ISRPDynamicMotorStarterTypeOfVisual

        #region IDisposable Membres

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Nulling the fields after disposal stops a later render from using a disposed pen
                // or brush; it creates new ones instead.
                if (this.pen != null)
                {
                    this.pen.Dispose();
                    this.pen = null;
                }
                if (this.brush != null)
                {
                    this.brush.Dispose();
                    this.brush = null;
                }
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
