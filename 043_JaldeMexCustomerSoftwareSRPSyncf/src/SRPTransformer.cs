using System;
using System.Drawing;
using System.Runtime.Serialization;

using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using Syncfusion.Windows.Forms.Diagram;
using System.Collections.ObjectModel;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Model of a component that modelize a transformer in the initial layout
    /// </summary>
    [Serializable]
    public class SRPTransformer : SRPComponent, ISRPDynamicSEAVisual, ISRPDynamicLVLVTransformerTypeVisual
    {
        #region Visibility of component's items
        private VisualLVLVTransformerTypes visualLVLVTransformerType;
        private VisualSeaTypes visualSEAType;
        private PointF seaOrigin;
        /// <summary>
        /// Triangles of this instance's earthing symbol, built from its seaOrigin.
        /// </summary>
        private PointF[] triangle1;
        private PointF[] triangle2;
        private string zres = "zRes";
        private string rb = "RB";
        /// <summary>
        /// SEAOFFSET is the horizontal length of the earthing branch drawn to the left of
        /// seaOrigin. The H and V offsets space and size the bars of the earth symbol.
        /// </summary>
        private const float SEAOFFSET = 50;
        private const float SEALINEHOFFSET = 4;
        private const float SEALINEVOFFSET = 2;
        private const float SEAARROWSIZE = 2;
        #endregion Visibility of component's Items

        /// <summary>
        /// Constrution of a SRPTransformer
        /// </summary>
        /// <param name="size">Size of the component</param>
        /// <param name="componentType">Type of the transformer</param>
        /// <param name="specificAnnotationTypes">Annotation configuration of the bus</param>
        /// <param name="annotationOffset">annotaion offset of the component</param>
        /// <param name="isRigid">True if it is rigid</param>
        /// <param name="lineStyles">Line style dictionnary of the node</param>
        /// <param name="fillStyles">Fill style dictionnary of the node</param>
        /// <param name="notificationBarItems"></param>
        public SRPTransformer(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, Collection<SRPNotificationBarItem> notificationBarItems)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, false, null, notificationBarItems, 4, OrientationTypes.Vertical)
        {
            // The earthing branch starts at the horizontal centre, two thirds down the node.
            // Example: a 40x60 node gives (20, 40).
            seaOrigin = new PointF(size.Width / 2, size.Height * 2 / 3);
            PointF[] tri1 = new PointF[3];
            // Triangle 1 has its tip 27 left of seaOrigin and points left. It marks the right end
            // of the gap left at SEAOFFSET/2 to SEAOFFSET*3/4 in the WithCapaAndRes variant.
            tri1[0] = new PointF(seaOrigin.X - 25f - 2f, seaOrigin.Y);
            tri1[1] = new PointF(seaOrigin.X - 25f + 2f, seaOrigin.Y - 2f);
            tri1[2] = new PointF(seaOrigin.X - 25f + 2f, seaOrigin.Y + 2f);
            triangle1 = tri1;

            PointF[] tri2 = new PointF[3];
            // Triangle 2 has its tip 35.5 left of seaOrigin and points right, toward triangle 1.
            // It sits at the left end of the same gap.
            tri2[0] = new PointF(seaOrigin.X - 37.5f + 2f, seaOrigin.Y);
            tri2[1] = new PointF(seaOrigin.X - 37.5f - 2f, seaOrigin.Y - 2f);
            tri2[2] = new PointF(seaOrigin.X - 37.5f - 2f, seaOrigin.Y + 2f);
            triangle2 = tri2;
        }


        #region Cloning
        /// <summary>
        /// Clones the specified source and ask the Complete clone
        /// </summary>
        /// <param name="source">The source.</param>
        public SRPTransformer(SRPTransformer source) : this(source, true) { }

        /// <summary>
        /// Clones the specified source the specified complete.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="complete">if set to <c>true</c> [complete].</param>
        public SRPTransformer(SRPTransformer source, bool complete)
            : base(source, complete)
        {
            this.seaOrigin = source.seaOrigin;
            this.visualSEAType = source.visualSEAType;
            this.zres = source.zres;
            this.rb = source.rb;
            this.visualLVLVTransformerType = source.visualLVLVTransformerType;
        }
        #endregion Cloning

        #region Serialization
        /// <summary>
        /// Initializes a new instance from serialized data
        /// </summary>
        /// <param name="info">The Serialisation info to get data</param>
        /// <param name="context">THe serialisation context</param>
        protected SRPTransformer(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "seaOrigin":
                        seaOrigin = (PointF)info.GetValue(entry.Name, typeof(PointF));
                        break;
                    case "visualSEAType":
                        visualSEAType = (VisualSeaTypes)info.GetValue(entry.Name, typeof(VisualSeaTypes));
                        break;
                    case "visualLVLVTransformerType":
                        visualLVLVTransformerType = (VisualLVLVTransformerTypes)info.GetValue(entry.Name, typeof(VisualLVLVTransformerTypes));
                        break;
                }
            }
        }
        #endregion Serialization

        #region ISRPVisibility Members
        /// <summary>
        /// Fonction that applies Visual SEA Modification
        /// </summary>
        /// <param name="visualSEAType">Visibility for SEA of the component</param>
        public void ApplyVisualType(VisualSeaTypes visualSEAType)
        {
            // The region cache is cleared and the root is flagged modified only on a real change,
            // so reapplying the same type causes no redraw or dirty state.
            if (this.visualSEAType != visualSEAType)
            {
                this.visualSEAType = visualSEAType;
                m_rgnCache = null;
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
        }

        /// <summary>
        /// Fonction that applies Visual LVLV modification
        /// </summary>
        /// <param name="visualLVLVTransformerType">Type of visualisation for LVLV</param>
        public void ApplyVisualType(VisualLVLVTransformerTypes visualLVLVTransformerType)
        {
            if (this.visualLVLVTransformerType != visualLVLVTransformerType)
            {
                this.visualLVLVTransformerType = visualLVLVTransformerType;
                m_rgnCache = null;
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
        }
        #endregion


        protected override void AccumulateRefreshRect(ref RectangleF rcRefresh)
        {
            base.AccumulateRefreshRect(ref rcRefresh);
            // The earthing symbol is drawn left of the node, outside its own bounds. The refresh
            // area is extended left by SEAOFFSET, keeping the right edge unchanged, so that
            // drawing gets repainted.
            rcRefresh.X += -SEAOFFSET;
            rcRefresh.Width += SEAOFFSET;
        }

        #region ISerializable Members
        /// <summary>
        /// Populates a SerializationInfo with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The SerializationInfo to populate with data. </param>
        /// <param name="context">The destination for this serialization. </param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("seaOrigin", seaOrigin);
            info.AddValue("visualSEAType", visualSEAType);
            info.AddValue("visualLVLVTransformerType", visualLVLVTransformerType);
        }

        private void BuildTriangles()
        {
            triangle1 = new PointF[] { new PointF(seaOrigin.X - 25f - 2f, seaOrigin.Y), new PointF(seaOrigin.X - 25f + 2f, seaOrigin.Y - 2f), new PointF(seaOrigin.X - 25f + 2f, seaOrigin.Y + 2f) };
            triangle2 = new PointF[] { new PointF(seaOrigin.X - 37.5f + 2f, seaOrigin.Y), new PointF(seaOrigin.X - 37.5f - 2f, seaOrigin.Y - 2f), new PointF(seaOrigin.X - 37.5f - 2f, seaOrigin.Y + 2f) };
        }
        #endregion ISerializable Members

        #region ISRPModel Members
        /// <summary>
        /// Provides an implementation for System.ICloneable.Clone()
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            return new SRPTransformer(this);
        }

        /// <summary>
        /// Creates a partial copy (ie without Root, Child, Ports and Behaviors filled) of the object
        /// </summary>
        /// <returns>A partial copy of the objects completed by a reference to the copy</returns>
        public override object PartialClone()
        {
            return new SRPTransformer(this, false);
        }
        #endregion ISRPModel Members

        /// <summary>
        /// Renders a node in the given Graphics.
        /// </summary>
        /// <param name="gfx">The Graphics in which to render. </param>
        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);
            Pen pen = this.LineStyle.CreatePen();
            // PageScale scales the label fonts below, so text size follows the diagram zoom.
            float zoom = gfx.PageScale;
            switch (visualLVLVTransformerType)
            {
                case VisualLVLVTransformerTypes.AutoTransformer:
                    // The coupled-coil variant draws a lead and a Bezier curve in place of the
                    // second winding circle.
                    gfx.DrawLine(pen, new PointF(20, 10), new PointF(20, 15));
                    PointF p1 = new PointF(20, 15);
                    PointF p2 = new PointF(35, 24);
                    PointF p3 = new PointF(35, 36);
                    PointF p4 = new PointF(35, 40);
                    gfx.DrawBezier(pen, p1, p2, p3, p4);
                    break;
                default:
                    gfx.DrawEllipse(pen, 5, 10, 30, 30);
                    break;
            }

            // The main winding is drawn with the line style's width. The earthing symbol always
            // uses width 1.
            pen.Width = 1;

            switch (visualSEAType)
            {
                case VisualSeaTypes.WithoutHVFeed:
                case VisualSeaTypes.WithHVFeed:
                    gfx.DrawLine(pen, seaOrigin, new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y));

                    // The earth symbol is three vertical bars that shrink to the left. Their
                    // half-heights are 6, 4 and 2, placed at SEAOFFSET, +4 and +8 to the left of
                    // seaOrigin.
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y - SEALINEVOFFSET * 3), new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y + SEALINEVOFFSET * 3));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET, seaOrigin.Y - SEALINEHOFFSET), new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET, seaOrigin.Y + SEALINEHOFFSET));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET, seaOrigin.Y - SEALINEVOFFSET), new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET, seaOrigin.Y + SEALINEVOFFSET));
                    break;
                case VisualSeaTypes.WithRb:

                    gfx.DrawLine(pen, seaOrigin, new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y));

                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y - SEALINEVOFFSET * 3), new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y + SEALINEVOFFSET * 3));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET, seaOrigin.Y - SEALINEHOFFSET), new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET, seaOrigin.Y + SEALINEHOFFSET));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET, seaOrigin.Y - SEALINEVOFFSET), new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET, seaOrigin.Y + SEALINEVOFFSET));
                    using (Font rbFont = new Font("Arial", 6F * zoom))
                    {
                        SizeF rbsize = gfx.MeasureString(rb, rbFont);
                        // The RB label is placed right-aligned just left of the smallest earth bar
                        // and centred vertically on the branch.
                        gfx.DrawString(rb, rbFont, Brushes.Black, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET - rbsize.Width, seaOrigin.Y - rbsize.Height / 2));
                    }

                    break;
                case VisualSeaTypes.WithCapaAndRes:
                    // The branch is broken between SEAOFFSET/2 and SEAOFFSET*3/4, which is 25 and
                    // 37.5 left of the origin. The triangles mark this gap, while the resistor
                    // hangs below it.
                    gfx.DrawLine(pen, seaOrigin, new PointF(seaOrigin.X - SEAOFFSET / 2, seaOrigin.Y));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET * 3 / 4, seaOrigin.Y), new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y));

                    // Vertical leads at 3/8 and 7/8 of SEAOFFSET (18.75 and 43.75) drop 6 units to
                    // the resistor level.
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET * 3 / 8, seaOrigin.Y), new PointF(seaOrigin.X - SEAOFFSET * 3 / 8, seaOrigin.Y + SEALINEVOFFSET * 3));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET * 7 / 8, seaOrigin.Y), new PointF(seaOrigin.X - SEAOFFSET * 7 / 8, seaOrigin.Y + SEALINEVOFFSET * 3));

                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET * 7 / 8, seaOrigin.Y + SEALINEVOFFSET * 3), new PointF(seaOrigin.X - SEAOFFSET * 13 / 16, seaOrigin.Y + SEALINEVOFFSET * 3));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET * 3 / 8, seaOrigin.Y + SEALINEVOFFSET * 3), new PointF(seaOrigin.X - SEAOFFSET * 7 / 16, seaOrigin.Y + SEALINEVOFFSET * 3));
                    // The resistor box spans from 40.625 to 21.875 left of seaOrigin and from 4 to
                    // 8 below it. The stubs on each side join it to the leads.
                    gfx.DrawRectangle(pen, seaOrigin.X - SEAOFFSET * 13 / 16, seaOrigin.Y + SEALINEVOFFSET * 2, SEAOFFSET * 3 / 8, SEALINEVOFFSET * 2);

                    BuildTriangles();
                    Brush brush = new SolidBrush(pen.Color);
                    gfx.FillClosedCurve(brush, triangle1);
                    gfx.FillClosedCurve(brush, triangle2);
                    brush.Dispose();

                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y - SEALINEVOFFSET * 3), new PointF(seaOrigin.X - SEAOFFSET, seaOrigin.Y + SEALINEVOFFSET * 3));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET, seaOrigin.Y - SEALINEHOFFSET), new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET, seaOrigin.Y + SEALINEHOFFSET));
                    gfx.DrawLine(pen, new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET, seaOrigin.Y - SEALINEVOFFSET), new PointF(seaOrigin.X - SEAOFFSET - SEALINEHOFFSET - SEALINEHOFFSET, seaOrigin.Y + SEALINEVOFFSET));

                    using (Font zresFont = new Font("Arial", 6F * zoom))
                    {
                        SizeF zressize = gfx.MeasureString(zres, zresFont);
                        // The zRes label is centred at SEAOFFSET/1.6, which is 31.25 left of the
                        // origin, and placed 8 below the branch, under the resistor.
                        gfx.DrawString(zres, zresFont, Brushes.Black, new PointF(seaOrigin.X - SEAOFFSET / 1.6f - zressize.Width / 2, seaOrigin.Y + SEALINEVOFFSET * 4));
                    }

                    break;
                default:
                    break;
            }
            pen.Dispose();
        }
    }
}
