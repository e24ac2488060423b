using System;
using System.Collections.Generic;

using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.Serialization;

using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;

using Syncfusion.Windows.Forms.Diagram;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.SRP.Export;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Cable symbol that draws one short slanted mark for each phase, neutral, earth and combined
    /// conductor, stacked and centred in the node.
    /// </summary>
    [Serializable, SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "3"), SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "1")]
    public class SRPCable : SRPComponent, ISRPDynamicVisual, IDisposable
    {
        /// <summary>
        /// The mark geometry is in drawing units: each mark is 20 wide, marks are 3 apart, and each
        /// mark slants 3 up at the left and 3 down at the right.
        /// </summary>
        private const float CONDUCTORWIDTH = 1 * 20f;

        private const float CONDUCTORHEIGHTOFFSET = 1 * 3f;

        private const float CONDUCTORHEIGHTANGLEOFFSET = -1 * 3f;

        private const float NEUTRAL_CIRCLERADIUS = 1;

        private const float PE_TIRETSIZE = 4;

        private int numberOfN;

        private int numberOfP;

        private int numberOfPE;

        private int numberOfPEN;

        private VisualConductorTypes visualConductorType;

        private Pen pen;

        private SolidBrush circleBrush;

        public SRPCable(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, Collection<SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, false, null, notificationBarItems, 15f, isInHorizontalCircuit)
        {
        }

        public SRPCable(SRPCable source)
            : this(source, true)
        {
        }

        /// <summary>
        /// The conductor counts are rebuilt through ApplyVisualType only for a complete copy.
        /// </summary>
        public SRPCable(SRPCable source, bool complete)
            : base(source, complete)
        {
            if (complete)
            {
                // ApplyVisualType does nothing when the value equals the field, which starts at
                // its default. A source holding that default value leaves all counts at zero.
                ApplyVisualType(source.visualConductorType);
            }
        }


        protected SRPCable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        public void ApplyVisualType(VisualConductorTypes visualConductorType)
        {
            if (this.visualConductorType != visualConductorType)
            {
                this.visualConductorType = visualConductorType;

                // Each case sets all four counts, so switching types never keeps counts from the
                // previous type. Unknown values draw nothing.
                switch (visualConductorType)
                {
                    case VisualConductorTypes.None:
                        numberOfN = 0;
                        numberOfP = 0;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P1N:
                        numberOfN = 1;
                        numberOfP = 1;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P1NPE:
                        numberOfN = 1;
                        numberOfP = 1;
                        numberOfPE = 1;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P1PEN:
                        numberOfN = 0;
                        numberOfP = 1;
                        numberOfPE = 0;
                        numberOfPEN = 1;
                        break;
                    case VisualConductorTypes.P2:
                        numberOfN = 0;
                        numberOfP = 2;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P2PE:
                        numberOfN = 0;
                        numberOfP = 2;
                        numberOfPE = 1;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P3:
                        numberOfN = 0;
                        numberOfP = 3;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P3N:
                        numberOfN = 1;
                        numberOfP = 3;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P3PE:
                        numberOfN = 0;
                        numberOfP = 3;
                        numberOfPE = 1;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P3NPE:
                        numberOfN = 1;
                        numberOfP = 3;
                        numberOfPE = 1;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P3PEN:
                        numberOfN = 0;
                        numberOfP = 3;
                        numberOfPE = 0;
                        numberOfPEN = 1;
                        break;
                    default:
                        numberOfN = 0;
                        numberOfP = 0;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                }

                // The cached region is cleared and the diagram marked modified only when the type
                // actually changes.
                m_rgnCache = null;
                if (Root != null)
                    Root.Modified = true;
            }
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        public override object Clone()
        {
            return new SRPCable(this, true);
        }

        public override object PartialClone()
        {
            return new SRPCable(this, false);
        }

        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);

            // An MVCable always draws three phase marks and no others, whatever visual type was
            // applied. This overwrites the stored counts on every render.
            if (this.ComponentType == SRPComponentTypes.MVCable)
            {
                numberOfP = 3;
                numberOfN = 0;
                numberOfPE = 0;
                numberOfPEN = 0;
            }

            if (pen == null)
            {
                pen = this.LineStyle.CreatePen();
                pen.Width = 1f;
            }

            // The colour is refreshed each render so a changed line style is picked up by the
            // cached pen and brush.
            pen.Color = this.LineStyle.LineColor;

            if (circleBrush == null)
            {
                circleBrush = new SolidBrush(pen.Color);
            }
            circleBrush.Color = pen.Color;

            // With no conductors nothing is drawn beyond the base symbol.
            if (numberOfP + numberOfN + numberOfPE + numberOfPEN > 0)
            {
                // (Height - (totalNumberOfPhasesCable - 1) * connectionSpacing) / 2 is the offset to apply
                //              to draw lines at the center of the container
                float conductorStartX = (this.Size.Width - CONDUCTORWIDTH) / 2;
                // Each neutral takes 2 slots and each earth or combined conductor takes 3.
                // Example: three phases and neutral give (3 + 2 - 1) * 3 = 12 of span; in a height
                // of 40 the first mark starts at (40 - 12) / 2 = 14.
                float conductorStartY =
                    (this.Size.Height -
                    ((numberOfP + numberOfN * 2 + (numberOfPE * 3) + (numberOfPEN * 3) - 1) * CONDUCTORHEIGHTOFFSET)) / 2;

                #region draw conductors
                // A single counter runs through all four loops. Each loop resumes where the
                // previous one stopped, so the kinds are drawn in the order P, N, PE, PEN.
                int i = 0;

                // P
                for (i = 0; i < numberOfP; i++)
                {
                    gfx.DrawLine(pen, new PointF(conductorStartX, conductorStartY + i * CONDUCTORHEIGHTOFFSET + CONDUCTORHEIGHTANGLEOFFSET), new PointF(conductorStartX + CONDUCTORWIDTH, conductorStartY + i * CONDUCTORHEIGHTOFFSET - CONDUCTORHEIGHTANGLEOFFSET));
                }

                // N
                for (; i < numberOfP + numberOfN; i++)
                {
                    // This leaves one empty slot after the last phase. Example: with 3 phases, the
                    // first neutral (i = 3) sits at (6 - 3 + 1) * 3 = 12, against 6 for the last
                    // phase.
                    float line_yOffset = (2 * (float)i - (float)numberOfP + 1) * CONDUCTORHEIGHTOFFSET;

                    gfx.DrawLine(pen, new PointF(conductorStartX, conductorStartY + line_yOffset + CONDUCTORHEIGHTANGLEOFFSET), new PointF(conductorStartX + CONDUCTORWIDTH, conductorStartY + line_yOffset - CONDUCTORHEIGHTANGLEOFFSET));

                    // A small filled dot of radius 1 marks the neutral at the right end of its
                    // slanted line.
                    var rectEllipseFill = new RectangleF(conductorStartX + CONDUCTORWIDTH - 1, conductorStartY + line_yOffset - CONDUCTORHEIGHTANGLEOFFSET - NEUTRAL_CIRCLERADIUS, 2 * NEUTRAL_CIRCLERADIUS, 2 * NEUTRAL_CIRCLERADIUS);
                    gfx.FillEllipse(circleBrush, rectEllipseFill);
                    gfx.DrawEllipse(pen, rectEllipseFill);
                }

                // PE
                for (; i < numberOfP + numberOfN + numberOfPE; i++)
                {
                    // Earth marks start one 3-slot step below the last phase or neutral position.
                    // Example: with 3 phases and no neutral, the first earth is at 2 * 3 + 1 * 9 =
                    // 15.
                    float offset2 = (2 * ((float)numberOfP + numberOfN - 1) - (float)numberOfP + 1) * CONDUCTORHEIGHTOFFSET + (i - (numberOfP + numberOfN) + 1) * 3 * CONDUCTORHEIGHTOFFSET;

                    gfx.DrawLine(pen, new PointF(conductorStartX, conductorStartY + offset2 + CONDUCTORHEIGHTANGLEOFFSET), new PointF(conductorStartX + CONDUCTORWIDTH, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET));

                    // A short vertical tick, PE_TIRETSIZE tall and centred on the right end, marks
                    // an earth conductor.
                    gfx.DrawLine(pen, new PointF(conductorStartX + CONDUCTORWIDTH, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET - PE_TIRETSIZE / 2), new PointF(conductorStartX + CONDUCTORWIDTH, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET + PE_TIRETSIZE / 2));
                }

                // PEN
                for (; i < numberOfP + numberOfN + numberOfPE + numberOfPEN; i++)
                {
                    float offset2 = (2 * ((float)numberOfP + numberOfN - 1) - (float)numberOfP + 1) * CONDUCTORHEIGHTOFFSET + (((float)numberOfP + numberOfN + numberOfPE - 1 - (numberOfP + numberOfN)) + 1) * 3 * CONDUCTORHEIGHTOFFSET + (i - numberOfP + numberOfN + numberOfPE + 1) * 3 * CONDUCTORHEIGHTOFFSET;

                    // The combined conductor line is 30 long with double the slant, ending past
                    // the normal marks. It carries both the neutral dot and the earth tick.
                    gfx.DrawLine(pen, new PointF(conductorStartX, conductorStartY + offset2 + CONDUCTORHEIGHTANGLEOFFSET), new PointF(conductorStartX + 30f, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET * 2));
                    var rectEllipseFill = new RectangleF(conductorStartX + CONDUCTORWIDTH - 1, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET - NEUTRAL_CIRCLERADIUS, 2 * NEUTRAL_CIRCLERADIUS, 2 * NEUTRAL_CIRCLERADIUS);
                    gfx.FillEllipse(circleBrush, rectEllipseFill);
                    gfx.DrawEllipse(pen, rectEllipseFill);

                    gfx.DrawLine(pen, new PointF(conductorStartX + 30f, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET * 2 - PE_TIRETSIZE / 2), new PointF(conductorStartX + 30f, conductorStartY + offset2 - CONDUCTORHEIGHTANGLEOFFSET * 2 + PE_TIRETSIZE / 2));
                }
                #endregion
            }
        }

        /// <summary>
        /// Releases the cached pen and brush only on an explicit dispose, then lets the base clean
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                if (circleBrush != null)
                {
                    circleBrush.Dispose();
                    circleBrush = null;
                }
            }

            base.Dispose(disposing);
        }
    }
}
