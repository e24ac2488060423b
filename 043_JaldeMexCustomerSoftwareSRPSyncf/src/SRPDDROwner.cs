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
    public class SRPDDROwner : SRPComponent, ISRPDynamicDDRVisual, ISRPDynamicUpstreamProtectionVisual, ISRPDynamicContactorVisual, ISRPDynamicNoProtectionVisual
    {
        /// <summary>
        /// DDROFFSET widens the refresh rectangle so that the trip arrow, which is drawn outside
        /// the shape bounds, is repainted too.
        /// </summary>
        private const float DDROFFSET = 50f;
        private const float DDRLINEHOFFSET = 4f;
        private const float DDRLINEVOFFSET = 2f;
        private const float DDRARROWSIZE = 4f;
        private const float DDREllipseWidth = 16f;
        private const float DDREllipseHeight =  8f;

        private VisualDDRTypes visualDDRType;
        private VisualNoProtection visualNoProtection;
        private VisualUpstreamProtectionTypes visualUpstreamProtectionType;
        private VisualContactorTypes visualContactorType;
        private PointF ddrOrigin;

        private bool isFuse; 
        
        /// <summary>
        /// triangle1 is static, so every instance shares it. Each constructor and each render
        /// overwrites it before it is used.
        /// </summary>
        private static PointF[] triangle1;
        
        private Pen pen;
        private SolidBrush brush;

        public SRPDDROwner(SizeF size, SRPComponentTypes componentType,
                           Collection<BaseNodes.AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset,
                           bool isRigid,
                           Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles,
                           bool hasActionBar, Collection<BaseNodes.SRPActionBarItem> actionBarItems, Collection<BaseNodes.SRPNotificationBarItem> notificationBarItems,
                           bool isFuse, bool hasFakeEnding, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0.0f, isInHorizontalCircuit)
        {
            HasFakeEnding = hasFakeEnding;
            this.isFuse = isFuse;
            // ddrOrigin sets where the residual-current symbol is anchored, according to the
            // circuit orientation. An orientation that is not listed leaves it at (0, 0).
            switch (isInHorizontalCircuit)
            {
                case OrientationTypes.HorizontalLeft:
                    ddrOrigin = new PointF(size.Width * 3 / 6, size.Height / 2);
                    break;
                case OrientationTypes.HorizontalRight:
                    ddrOrigin = new PointF(size.Width * 9 / 10, size.Height / 2);
                    break;
                case OrientationTypes.Vertical:
                    ddrOrigin = new PointF(size.Width / 2, size.Height * 5 / 6);
                    break;
            }
            // For a fuse, the anchor is moved 20 units up.
            if (this.isFuse)
            {
                ddrOrigin = new PointF(ddrOrigin.X, ddrOrigin.Y - 20);
            }
            triangle1 = new[] { new PointF(ddrOrigin.X - 4, ddrOrigin.Y - size.Height * 1 / 3), new PointF(ddrOrigin.X - 25 + 4, ddrOrigin.Y - 4), new PointF(ddrOrigin.X - 25 + 4, ddrOrigin.Y + 4) };
        }
        public SRPDDROwner(SRPDDROwner source)
            : this(source, true)
        {
        }
        /// <summary>
        /// ddrOrigin is copied directly instead of being recalculated, so a clone keeps the
        /// original's anchor point.
        /// </summary>
        public SRPDDROwner(SRPDDROwner source, bool complete)
            : base(source, complete)
        {
            ddrOrigin = source.ddrOrigin;
            visualDDRType = source.visualDDRType;
            visualUpstreamProtectionType = source.visualUpstreamProtectionType;
            visualContactorType = source.visualContactorType;
            isFuse = source.isFuse;
            visualNoProtection = source.visualNoProtection;
        }
        protected SRPDDROwner(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "SRPDDROwner.ddrOrigin": ddrOrigin = (PointF)entry.Value; break;
                    case "SRPDDROwner.isFuse": isFuse = (bool)entry.Value; break;
                    case "SRPDDROwner.visualDDRType": visualDDRType = (VisualDDRTypes)entry.Value; break;
                    case "SRPDDROwner.visualUpstreamProtectionType": visualUpstreamProtectionType = (VisualUpstreamProtectionTypes)entry.Value; break;
                    case "SRPDDROwner.visualContactorType": visualContactorType = (VisualContactorTypes)entry.Value; break;
                    case "SRPDDROwner.visualNoProtection": visualNoProtection = (VisualNoProtection)entry.Value; break;
                }
            }
        }

        #region Visual Management

        public void ApplyVisualType(VisualDDRTypes visualDDRType)
        {
            if (this.visualDDRType != visualDDRType)
            {
                this.visualDDRType = visualDDRType;
                m_rgnCache = null;   //to make sure the symbol is re-rendered
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
            
        }
        public void ApplyVisualType(VisualUpstreamProtectionTypes visualUpstreamProtectionType)
        {
            if (this.visualUpstreamProtectionType != visualUpstreamProtectionType)
            {
                this.visualUpstreamProtectionType = visualUpstreamProtectionType;
                m_rgnCache = null;   //to make sure the symbol is re-rendered
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
        }

        public void ApplyVisualType(VisualContactorTypes visualContactorType)
        {
            if (this.visualContactorType != visualContactorType)
            {
                this.visualContactorType = visualContactorType;
                m_rgnCache = null;   //to make sure the symbol is re-rendered
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
            
        }
        /// <summary>
        /// The width is extended by DDROFFSET so the trip arrow is included in the area that gets
        /// invalidated.
        /// </summary>
        protected override void AccumulateRefreshRect(ref RectangleF rcRefresh)
        {
            base.AccumulateRefreshRect(ref rcRefresh);
            rcRefresh.Width += DDROFFSET;
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SRPDDROwner.ddrOrigin", ddrOrigin);
            info.AddValue("SRPDDROwner.isFuse", isFuse);
            info.AddValue("SRPDDROwner.visualDDRType", visualDDRType);
            info.AddValue("SRPDDROwner.visualUpstreamProtectionType", visualUpstreamProtectionType);
            info.AddValue("SRPDDROwner.visualContactorType", visualContactorType);
            info.AddValue("SRPDDROwner.visualNoProtection", visualNoProtection);
        }

        /// <summary>
        /// Clones the current shape
        /// </summary>
        /// <returns>Returns the clone of the current shape</returns>
        public override object Clone()
        {
            return new SRPDDROwner(this);
        }

        /// <summary>
        /// Creates a partial clone of the current shape
        /// </summary>
        /// <returns>A partial clone</returns>
        public override object PartialClone()
        {
            return new SRPDDROwner(this, false);
        }
        #endregion
        #region Render
        /// <summary>
        /// Renders the shape.
        /// </summary>
        /// <param name="gfx">The graphics object.</param>
        protected override void Render(Graphics gfx)
        {
            if (pen == null)
            {
                pen = LineStyle.CreatePen();
                pen.Width = 1f;  
            }
            pen.Color = LineStyle.LineColor;

            if (brush == null)
            {
                brush = new SolidBrush(pen.Color);
            }
            brush.Color = pen.Color; 

            // The pen's dash style is saved and then restored after the dashed trip path is drawn,
            // because the same pen is reused for the solid strokes that follow.
            DashStyle cachedStyle;
            switch (visualDDRType)
            {
                case VisualDDRTypes.DDR:

                    switch (OrientationType)
                    {
                        case OrientationTypes.HorizontalLeft:
                        case OrientationTypes.HorizontalRight:
                            gfx.DrawEllipse(pen, new RectangleF(ddrOrigin.X - 4, ddrOrigin.Y - 4 * 2, 8, DDREllipseWidth));
                            cachedStyle = pen.DashStyle;
                            pen.DashStyle = DashStyle.Dash;
                            gfx.DrawLine(pen, new PointF(ddrOrigin.X,ddrOrigin.Y - (4 * 2)), new PointF(ddrOrigin.X, ddrOrigin.Y - Size.Height / 4));
                            gfx.DrawLine(pen, new PointF(ddrOrigin.X, ddrOrigin.Y - Size.Height / 4), new PointF(ddrOrigin.X - Size.Width / 5, ddrOrigin.Y - Size.Height / 4));
                            gfx.DrawLine(pen, new PointF(ddrOrigin.X - Size.Width / 5, ddrOrigin.Y - Size.Height / 4), new PointF(ddrOrigin.X - Size.Width / 5, ddrOrigin.Y));
                            pen.DashStyle = cachedStyle;
                            // The small filled triangle is the arrow head at the end of the dashed
                            // trip path.
                            triangle1 = new[] { new PointF(ddrOrigin.X - Size.Width / 5 - 2, ddrOrigin.Y), new PointF(ddrOrigin.X - Size.Width / 5 + 2, ddrOrigin.Y), new PointF(ddrOrigin.X - Size.Width / 5, ddrOrigin.Y + 4) };
                           
                            gfx.FillClosedCurve(brush, triangle1);
                            break;
                        case OrientationTypes.Vertical:
                            gfx.DrawEllipse(pen, new RectangleF(ddrOrigin.X - DDRLINEVOFFSET * 4, ddrOrigin.Y - 4, DDREllipseWidth, 8));
                            cachedStyle = pen.DashStyle;
                            pen.DashStyle = DashStyle.Dash;
                            gfx.DrawLine(pen, new PointF(ddrOrigin.X + 8, ddrOrigin.Y), new PointF(ddrOrigin.X + 12, ddrOrigin.Y));
                            //In case of a fuse we don't want to remove the first part of the arrow
                            float cut = 0f;
                            if (isFuse)
                            {
                                cut = 7f; //3 + length of fuse
                            }
                            // With a fuse, the path is shortened by the cut value, so it ends 7
                            // units lower at Size.Height / 3 - 7.
                            gfx.DrawLine(pen, new PointF(ddrOrigin.X + 12, ddrOrigin.Y), new PointF(ddrOrigin.X + 12, ddrOrigin.Y - (Size.Height / 3 - cut)));
                            gfx.DrawLine(pen, new PointF(ddrOrigin.X + 12, ddrOrigin.Y - (Size.Height / 3 - cut)), new PointF(ddrOrigin.X, ddrOrigin.Y - (Size.Height / 3 - cut)));
                            pen.DashStyle = cachedStyle;
                            triangle1 = new[] { new PointF(ddrOrigin.X - 4, ddrOrigin.Y - (Size.Height / 3 - cut)), new PointF(ddrOrigin.X, ddrOrigin.Y - (Size.Height / 3 - cut) + 2), new PointF(ddrOrigin.X, ddrOrigin.Y - (Size.Height / 3 - cut) - 2) };

                            gfx.FillClosedCurve(brush, triangle1);
                            break;
                        default: break;
                    }
                    break;
            }

            // Every protection case falls through to NoSelection, so the base shape is always
            // drawn last, on top of the symbol. Any value not handled here throws.
            switch (visualNoProtection)
            {
                case VisualNoProtection.NoProtection:
                    // The child shapes to remove depend on whether the device is a fuse, because
                    // the two variants are built from different child shapes.
                    if (isFuse)
                    {
                        RemoveChild(GetChildByName("Line"), true);
                        RemoveChild(GetChildByName("Line1"), true);
                        RemoveChild(GetChildByName("Line2"), true);
                        RemoveChild(GetChildByName("Line3"), true);
                        RemoveChild(GetChildByName("Line4"), true);
                        RemoveChild(GetChildByName("Ellipse1"), true);
                        RemoveChild(GetChildByName("Rectangle1"), true);
                    }
                    else
                    {
                        RemoveChild(GetChildByName("Line"), true);
                        RemoveChild(GetChildByName("Line1"), true);
                        RemoveChild(GetChildByName("Line2"), true);
                        RemoveChild(GetChildByName("Line3"), true);
                        RemoveChild(GetChildByName("Line4"), true);
                        RemoveChild(GetChildByName("Line5"), true);
                        RemoveChild(GetChildByName("Line6"), true);
                    }
                    // A new 2-wide pen replaces the cached one, which is disposed, on every render.
                    // Later renders and Dispose then use this thicker pen.
                    pen.Dispose();
                    pen = new Pen(brush, 2f);
                    // The coordinates here and in the cases below are fixed local coordinates that
                    // assume the symbol's default size.
                    gfx.DrawLine(pen, new PointF(20, 0), new PointF(20, 60));
                    goto case VisualNoProtection.None;
                case VisualNoProtection.Circuitbreaker:
                    pen.Dispose();
                    pen = new Pen(brush, 2f);
                  
                    gfx.DrawLine(pen, new PointF(20,0), new PointF(20,20));
                    gfx.DrawLine(pen, new PointF(15,5), new PointF(25,15));
                    gfx.DrawLine(pen, new PointF(15,15), new PointF(25,5));
                    gfx.DrawLine(pen, new PointF(15,20), new PointF(25,20));
                    gfx.DrawLine(pen, new PointF(10,20), new PointF(20,40));
                    gfx.DrawLine(pen, new PointF(20,40), new PointF(20,60));

                    goto case VisualNoProtection.None;
                case VisualNoProtection.Fuse:
                    
                    // MagneticTrip draws with whichever pen is current, so its stroke width
                    // depends on the cases that ran before.
                    gfx.DrawRectangle(pen, 16, 38, 8, 16);
                    gfx.DrawEllipse(pen, 17, 6, 6, 6);
                    gfx.DrawLine(pen, new PointF(20,0), new PointF(20,5));
                    gfx.DrawLine(pen, new PointF(10, 5), new PointF(20, 25));
                    gfx.DrawLine(pen, new PointF(20,25), new PointF(20,60));
                    gfx.DrawLine(pen, new PointF(16,5), new PointF(24,5));
                    goto case VisualNoProtection.None;
                default:
                    throw new ArgumentOutOfRangeException();
                case VisualNoProtection.None:
                    base.Render(gfx);
                    break;
            }
        }
        #endregion
        /// <summary>
        /// Releases unmanaged and optionally managed resources
        /// </summary>
        /// <param name="disposing">If true, releases both managed and unmanaged resources, otherwise releases only unmanaged resources</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Like the other ApplyVisualType overloads, this clears the render cache and marks the
        /// diagram as modified, but only when the value changes.
        /// </summary>
        public void ApplyVisualType(VisualNoProtection visualNoProtection)
        {
            if (this.visualNoProtection != visualNoProtection)
            {
                this.visualNoProtection = visualNoProtection;
                m_rgnCache = null;   //to make sure the symbol is re-rendered
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
        }
    }
}
