using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.Serialization;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    [Serializable]
    public class SRPCouplerCable : SRPComponent, ISRPDynamicVisual
    {
        #region Members

        private const float CONDUCTORWIDTH = 20.0f;
        private const float CONDUCTORHEIGHTOFFSET = 3.0f;
        private const float CONDUCTORHEIGHTANGLEOFFSET = -3.0f;
        private const float NEUTRAL_CIRCLERADIUS = 1.0f;
        private const float PE_TIRETSIZE = 4f;

        private int numberOfN;
        private int numberOfP;
        private int numberOfPE;
        private int numberOfPEN;

        private VisualConductorTypes visualConductorType;

        private Pen pen;
        private SolidBrush circleBrush; 
                
        #endregion

        #region Constructors

        public SRPCouplerCable(SizeF size, SRPComponentTypes componentType, 
            Collection<BaseNodes.AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset,
            bool isRigid, 
            Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles,
             Collection<BaseNodes.SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, false, null, notificationBarItems, 0.0f, isInHorizontalCircuit)
        {
        }
        public SRPCouplerCable(SRPCouplerCable source)
            : this(source, true)
        {
        }
        public SRPCouplerCable(SRPCouplerCable source, bool complete) : base(source, complete)
        {
            // Both copy constructors copy the conductor type here. With the same type the early
            // return leaves the counts at zero, so a None type stays blank.
            ApplyVisualType(source.visualConductorType);
        }
        #endregion      

        #region Serialization

        protected SRPCouplerCable(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {

        }

        #region Visual Management

        public void ApplyVisualType(VisualConductorTypes visualConductorType)
        {
            // If the type is the same as the current one, nothing happens, so the conductor counts
            // are only recomputed when the type changes.
            if (this.visualConductorType != visualConductorType)
            {
                this.visualConductorType = visualConductorType;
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
                    case VisualConductorTypes.P3NPE:
                        numberOfN = 1;
                        numberOfP = 3;
                        numberOfPE = 1;
                        numberOfPEN = 0;
                        break;
                    case VisualConductorTypes.P3PE:
                        numberOfN = 0;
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

                    // Unknown types draw no conductors, the same as None.
                    default:
                        numberOfN = 0;
                        numberOfP = 0;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                }
                // Clearing the region cache forces the symbol to be redrawn. Marking Root as
                // modified flags the diagram as changed. Both only happen when the type actually
                // changes.
                m_rgnCache = null;   //to make sure the symbol is re-rendered
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
        }

        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
        }

        /// <summary>
        /// Clones the current shape
        /// </summary>
        /// <returns>Returns the clone of the current shape</returns>
        public override object Clone()
        {
            return new SRPCouplerCable(this);
        }

        /// <summary>
        /// Creates a partial clone of the current shape
        /// </summary>
        /// <returns>A partial clone</returns>
        public override object PartialClone()
        {
            return new SRPCouplerCable(this, false);
        }
        #endregion
        #endregion
        #region Render

        /// <summary>
        /// Renders the shape.
        /// </summary>
        /// <param name="gfx">The graphics object.</param>
        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);

            // The pen and brush are created once and kept for later renders. Their colour is
            // refreshed every time, so changes to LineStyle still appear. They are released in
            // Dispose.
            if (pen == null)
            {
                pen = LineStyle.CreatePen();
                pen.Width = 1f;  
            }
            pen.Color = LineStyle.LineColor;

            if (circleBrush == null)
            {
                circleBrush = new SolidBrush(pen.Color);
            }
            circleBrush.Color = pen.Color; 


            // When there are no conductors, only the base shape is drawn.
            if (numberOfP + numberOfN + numberOfPE + numberOfPEN > 0)
            {
                //Get the starting "x" position
                float x = (Size.Width - (numberOfP + (numberOfN *2) + (numberOfPE*3) + (numberOfPEN*3) - 1) * CONDUCTORHEIGHTOFFSET) / 2;
                // The conductor strokes are CONDUCTORWIDTH tall and are centred vertically in the
                // shape.
                float y = (Size.Height - CONDUCTORWIDTH) / 2;
                int i = 0;
                //First the L
                //The Neutral conductor goes from bottom to top
                for (i = 0; i < numberOfP; i++)
                {
                    // Each phase stroke leans by CONDUCTORHEIGHTANGLEOFFSET at both ends, so it is
                    // drawn slanted instead of straight up.
                    gfx.DrawLine(pen, new PointF(x + (i * CONDUCTORHEIGHTOFFSET) + CONDUCTORHEIGHTANGLEOFFSET, y + CONDUCTORWIDTH), new PointF(x + (i * CONDUCTORHEIGHTOFFSET) - CONDUCTORHEIGHTANGLEOFFSET, y));
                }

                for (; i < numberOfP + numberOfN; i++)
                {
                    // depth adds extra spacing for each neutral. For example, with numberOfP = 3
                    // and the first neutral at i = 3, depth = (6 - 3 + 1) * 3 + 3 = 15, which
                    // shifts it 15 / 4 = 3.75 to the right.
                    float depth = (2 * i - numberOfP + 1) * CONDUCTORHEIGHTOFFSET + (CONDUCTORHEIGHTOFFSET);

                    gfx.DrawLine(pen, new PointF(x + (i * CONDUCTORHEIGHTOFFSET) + CONDUCTORHEIGHTANGLEOFFSET + (depth / 4), y + CONDUCTORWIDTH), new PointF(x + (i * CONDUCTORHEIGHTOFFSET) - CONDUCTORHEIGHTANGLEOFFSET + (depth / 4), y));
                    // The small filled circle sits at the top end of the neutral stroke and marks
                    // it as the neutral.
                    RectangleF neutral = new RectangleF(x + (i * CONDUCTORHEIGHTOFFSET) - CONDUCTORHEIGHTANGLEOFFSET + (depth / 4) - NEUTRAL_CIRCLERADIUS, y, NEUTRAL_CIRCLERADIUS * 2, NEUTRAL_CIRCLERADIUS * 2);
                    gfx.FillEllipse(circleBrush, neutral);
                    gfx.DrawEllipse(pen, neutral);
                }

                for (; i < numberOfP + numberOfN + numberOfPE; i++)
                {
                    //PE goes from up to bottom 
                    float depth2 = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) * CONDUCTORHEIGHTOFFSET + (((i - (numberOfP + numberOfN)) + 1) * (CONDUCTORHEIGHTOFFSET * 3) + CONDUCTORHEIGHTOFFSET);
                    gfx.DrawLine(pen, new PointF(x + depth2 - 2 * CONDUCTORHEIGHTOFFSET, y + CONDUCTORWIDTH),
                                        new PointF(x + depth2 - (CONDUCTORHEIGHTOFFSET / (2 * PE_TIRETSIZE)), y));
                    // The short horizontal tick at the top marks the stroke as a protective earth.
                    gfx.DrawLine(pen, new PointF(x + depth2 - (CONDUCTORHEIGHTOFFSET / (2 * PE_TIRETSIZE)) - PE_TIRETSIZE / 2, y),
                                    new PointF(x + depth2 - (CONDUCTORHEIGHTOFFSET / (2 * PE_TIRETSIZE)) + PE_TIRETSIZE / 2, y));
                }

                for (; i < numberOfP + numberOfN + numberOfPE + numberOfPEN; i++)
                {
                    // depth3 places the PEN after the phases, neutrals and PE in the same way as
                    // depth2. It draws a longer stroke that reaches 3 * 3 + 1 = 10 above the
                    // group, with both the neutral circle and the earth tick.
                    float depth3 = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) * CONDUCTORHEIGHTOFFSET
                                            + (numberOfP + numberOfN + numberOfPE - 1 - (numberOfP + numberOfN) + 1) * (CONDUCTORHEIGHTOFFSET * 3)
                                            + (i - numberOfP + numberOfN + numberOfPE + 1) * (CONDUCTORHEIGHTOFFSET * 3) + CONDUCTORHEIGHTOFFSET;

                    gfx.DrawLine(pen, new PointF(x + depth3 - 2 * CONDUCTORHEIGHTOFFSET, y + CONDUCTORWIDTH),
                                        new PointF(x + depth3 + CONDUCTORHEIGHTOFFSET, y - (CONDUCTORHEIGHTOFFSET * 3 + 1)));

                    RectangleF ground = new RectangleF(x + depth3 + CONDUCTORHEIGHTANGLEOFFSET + NEUTRAL_CIRCLERADIUS + 1, y - 1, NEUTRAL_CIRCLERADIUS * 2, NEUTRAL_CIRCLERADIUS * 2);
                    gfx.FillEllipse(circleBrush, ground);
                    gfx.DrawEllipse(pen, ground);
                    gfx.DrawLine(pen, new PointF(x + depth3 + CONDUCTORHEIGHTOFFSET - PE_TIRETSIZE / 2, y - (CONDUCTORHEIGHTOFFSET * 3 + 1)),
                                    new PointF(x + depth3 + CONDUCTORHEIGHTOFFSET + PE_TIRETSIZE / 2, y - (CONDUCTORHEIGHTOFFSET * 3 + 1)));
                }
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
