#region Using Directives

using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;

#endregion

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    #region Serialization

    /// <exclude />
    /// <excludelink />
    /// <summary>
    /// Represents a base class for all load nodes.
    /// </summary>
    [Serializable]
    public class SRPMotorLoad : SRPComponent,
        ISRPDynamicMotorStarterTypeOfVisual, ISRPDynamicVisual
    {
        #region Fields (13)

        private const float CONDUCTORWIDTH = 20;
        private const float CONDUCTORHEIGHTOFFSET = 3;
        private const float CONDUCTORHEIGHTANGLEOFFSET = -CONDUCTORHEIGHTOFFSET;
        private const float NEUTRAL_CIRCLERADIUS = 1;
        private const float PE_TIRETSIZE = 4;
        private const float VERTICAL_OFFSET = 45;
        private VisualMotorStarterTypes visualMotorStarterType;
        private int numberOfN;
        private int numberOfP;
        private int numberOfPE;
        private int numberOfPEN;
        private VisualConductorTypes visualConductorType;
        private Pen pen;
        private SolidBrush brush;
        private SolidBrush circleBrush;

        #endregion Fields

        #region Constructors (4)

        /// <summary>
        /// Initializes a new instance of the SRPMotorLoad class.
        /// </summary>
        public SRPMotorLoad(
            SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes,
            bool isRigid, System.Collections.Generic.Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles,
            System.Collections.Generic.Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar,
            Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems,
            OrientationTypes isInHorizontalCircuit
            )
            : base(
            size, componentType, specificAnnotationTypes, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems,
            notificationBarItems, isInHorizontalCircuit
            )
        {
        }

        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="source">The original</param>
        public SRPMotorLoad(SRPMotorLoad source)
            : this(source, true)
        {
        }

        /// <summary>
        /// The copy constructor.
        /// </summary>
        /// <param name="source">The original</param>
        /// <param name="complete">Full or partial clone</param>
        public SRPMotorLoad(SRPMotorLoad source, bool complete)
            : base(source, complete)
        {
            visualMotorStarterType = source.visualMotorStarterType;
            visualConductorType = source.visualConductorType;
            numberOfN = source.numberOfN;
            numberOfP = source.numberOfP;
            numberOfPE = source.numberOfPE;
            numberOfPEN = source.numberOfPEN;
        }

        /// <summary>
        /// The partial clone.
        /// </summary>
        /// <returns>The new instance</returns>
        public override object PartialClone()
        {
            // A partial clone passes complete = false to the base copy. The starter and conductor
            // settings of this class are copied either way.
            return new SRPMotorLoad(this, false);
        }

        /// <summary>
        /// The full clone.
        /// </summary>
        /// <returns>The new instance</returns>
        public override object Clone()
        {
            return new SRPMotorLoad(this);
        }

        /// <summary>
        /// Deserializes the object.
        /// </summary>
        /// <param name="info">The serialization info</param>
        /// <param name="context">The streaming context</param>
        protected SRPMotorLoad(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "SRPMotorLoad.visualMotorStarterType": visualMotorStarterType = (VisualMotorStarterTypes)entry.Value; break;
                    case "SRPMotorLoad.visualConductorType": visualConductorType = (VisualConductorTypes)entry.Value; break;
                    case "SRPMotorLoad.numberOfN": numberOfN = (int)entry.Value; break;
                    case "SRPMotorLoad.numberOfP": numberOfP = (int)entry.Value; break;
                    case "SRPMotorLoad.numberOfPE": numberOfPE = (int)entry.Value; break;
                    case "SRPMotorLoad.numberOfPEN": numberOfPEN = (int)entry.Value; break;
                }
            }
        }

        #endregion Constructors

        #region Methods (6)

        // Protected Methods (5) 

        /// <summary>
        /// Overriden rendering.
        /// </summary>
        /// <param name="gfx">Graphics instance</param>
        protected override void Render(Graphics gfx)
        {
            // The base drawing comes first, so this symbol is painted on top of it.
            base.Render(gfx);

            // Create the pen.
            if (pen == null)
            {
                pen = LineStyle.CreatePen();
            }
            // The pen is cached across renders, but its width and colour are set every time. One
            // branch narrows it, and LineStyle can change between renders.
            pen.Width = 2;
            pen.Color = LineStyle.LineColor;
            // Create the brush.
            if (brush == null)
            {
                brush = new SolidBrush(pen.Color);
            }
            // The colour is reassigned each render so the brush follows the current line colour
            // instead of the one it was created with.
            brush.Color = pen.Color;

            switch (visualMotorStarterType)
            {
                case VisualMotorStarterTypes.SoftStarter:

                    // The soft starter box spans x 0..40 and y 10..30, so its centre is (20, 20).
                    // Both coordinates reuse CONDUCTORWIDTH as 20. The feed line is split around
                    // the box and reaches VERTICAL_OFFSET (45) in total.
                    gfx.DrawLine(pen, new PointF(CONDUCTORWIDTH, 0), new PointF(CONDUCTORWIDTH, 10));
                    gfx.DrawLine(pen, new PointF(CONDUCTORWIDTH, 30), new PointF(CONDUCTORWIDTH, VERTICAL_OFFSET));
                    gfx.DrawRectangle(pen, 0, 10, 40, 20);
                    // The two horizontal strokes run at mid-height y = 20 on either side of the
                    // inner symbol.
                    gfx.DrawLine(pen, new PointF(5, CONDUCTORWIDTH), new PointF(15, CONDUCTORWIDTH));
                    gfx.DrawLine(pen, new PointF(25, CONDUCTORWIDTH), new PointF(35, CONDUCTORWIDTH));
                    gfx.DrawLine(pen, new PointF(15, 15), new PointF(15, 25));
                    gfx.DrawLine(pen, new PointF(25, 15), new PointF(25, 25));
                    // These two lines join the ends of the left vertical at x = 15 to the centre
                    // of the right one, forming the inner triangle.
                    gfx.DrawLine(pen, new PointF(15, 15), new PointF(25, CONDUCTORWIDTH));
                    gfx.DrawLine(pen, new PointF(15, 25), new PointF(25, CONDUCTORWIDTH));
                    break;

                case VisualMotorStarterTypes.WithConductors:

                    // Thin pen for the conductor marks.
                    if (pen == null)
                    {
                        pen = LineStyle.CreatePen();
                    }
                    // The conductor marks use a width of 1. The same cached pen is reused, so the
                    // width must be set back before the middle line is drawn.
                    pen.Width = 1;
                    pen.Color = LineStyle.LineColor;
                    // Create the brush for the neutral circles.
                    if (circleBrush == null)
                    {
                        circleBrush = new SolidBrush(pen.Color);
                    }
                    // The circle brush is created lazily, so only the conductor view allocates it.
                    // Its colour is refreshed every render like the other brush.
                    circleBrush.Color = pen.Color;

                    // When all counts are zero (Invisible or an unknown type), no marks are drawn
                    // and only the middle line remains.
                    if (numberOfP + numberOfN + numberOfPE + numberOfPEN > 0)
                    {
                        // Centres the 20-wide group of marks horizontally. A 40-wide component
                        // gives left = 10.
                        float left = (Size.Width - CONDUCTORWIDTH) / 2;
                        // Centres the stack of marks vertically, then lifts it by 25. The stack is
                        // measured in CONDUCTORHEIGHTOFFSET steps: a phase takes 1, a neutral 2, a
                        // PE or PEN 3. Example: 3 phases and 1 neutral give (3 + 2 - 1) * 3 = 12,
                        // so top = (Size.Height - 12) / 2 - 25.
                        float top = (Size.Height -
                                     (numberOfP + numberOfN * 2 + numberOfPE * 3 + numberOfPEN * 3 - 1) *
                                     CONDUCTORHEIGHTOFFSET) / 2 - 25;
                        // This is where the PE and PEN marks start. When there is at least one
                        // neutral, it equals the offset of the last neutral. Example: P = 3, N = 1
                        // gives (2 * 3 - 3 + 1) * 3 = 12, and the neutral at index 3 also sits at
                        // (6 - 3 + 1) * 3 = 12.
                        float baseOffset = (2 * (numberOfP + numberOfN - 1) - numberOfP + 1) * CONDUCTORHEIGHTOFFSET;
                        int index = 0;

                        // Phase conductors.
                        for (; index < numberOfP; index++)
                        {
                            // Phases are one step (3 units) apart, starting at top. Three phases
                            // sit at 0, 3 and 6.
                            float offset = index * CONDUCTORHEIGHTOFFSET;
                            // CONDUCTORHEIGHTANGLEOFFSET is negative. Each mark therefore runs
                            // from 3 above its offset at the left to 3 below it at the right,
                            // giving the slanted tick.
                            gfx.DrawLine(
                                pen, new PointF(left, top + offset + CONDUCTORHEIGHTANGLEOFFSET),
                                new PointF(left + CONDUCTORWIDTH, top + offset - CONDUCTORHEIGHTANGLEOFFSET)
                                );
                        }

                        // Neutral conductors.
                        for (; index < numberOfP + numberOfN; index++)
                        {
                            // Neutrals are spaced two steps apart to leave room for the circle at
                            // their end. With P = 1, N = 1 the single neutral lands at (2 - 1 + 1)
                            // * 3 = 6, below the phase at 0.
                            float offset = (2 * index - numberOfP + 1) * CONDUCTORHEIGHTOFFSET;
                            gfx.DrawLine(
                                pen, new PointF(left, top + offset + CONDUCTORHEIGHTANGLEOFFSET),
                                new PointF(left + CONDUCTORWIDTH, top + offset - CONDUCTORHEIGHTANGLEOFFSET)
                                );
                            // The circle is centred on the lower right end of the slanted mark, 2
                            // units across.
                            RectangleF circle = new RectangleF(
                                left + CONDUCTORWIDTH - NEUTRAL_CIRCLERADIUS,
                                top + offset - CONDUCTORHEIGHTANGLEOFFSET - NEUTRAL_CIRCLERADIUS,
                                2 * NEUTRAL_CIRCLERADIUS, 2 * NEUTRAL_CIRCLERADIUS
                                );
                            gfx.FillEllipse(circleBrush, circle);
                            gfx.DrawEllipse(pen, circle);
                        }

                        // Protective earth conductors.
                        for (; index < numberOfP + numberOfN + numberOfPE; index++)
                        {
                            // Each PE adds three steps past baseOffset. Example: P = 3, N = 1,
                            // first PE gives 12 + 1 * 9 = 21.
                            float offset = baseOffset +
                                           (index - (numberOfP + numberOfN) + 1) * 3 * CONDUCTORHEIGHTOFFSET;
                            gfx.DrawLine(
                                pen, new PointF(left, top + offset + CONDUCTORHEIGHTANGLEOFFSET),
                                new PointF(left + CONDUCTORWIDTH, top + offset - CONDUCTORHEIGHTANGLEOFFSET)
                                );
                            // Draws a short vertical bar of PE_TIRETSIZE (4) centred on the right
                            // end of the mark. This bar tells PE apart from a phase.
                            gfx.DrawLine(
                                pen,
                                new PointF(
                                    left + CONDUCTORWIDTH,
                                    top + offset - CONDUCTORHEIGHTANGLEOFFSET - PE_TIRETSIZE / 2
                                    ),
                                new PointF(
                                    left + CONDUCTORWIDTH,
                                    top + offset - CONDUCTORHEIGHTANGLEOFFSET + PE_TIRETSIZE / 2
                                    )
                                );
                        }

                        // Combined protective earth and neutral conductors.
                        for (; index < numberOfP + numberOfN + numberOfPE + numberOfPEN; index++)
                        {
                            float offset = baseOffset +
                                           numberOfPE * 3 * CONDUCTORHEIGHTOFFSET +
                                           (index - numberOfP + numberOfN + numberOfPE + 1) * 3 *
                                           CONDUCTORHEIGHTOFFSET;
                            // A PEN mark is longer than the others (30 wide) and ends 6 below its
                            // offset. It carries the neutral circle at x = CONDUCTORWIDTH and the
                            // PE bar at its own end.
                            gfx.DrawLine(
                                pen, new PointF(left, top + offset + CONDUCTORHEIGHTANGLEOFFSET),
                                new PointF(left + 30, top + offset + 6)
                                );
                            RectangleF circle = new RectangleF(
                                left + CONDUCTORWIDTH - NEUTRAL_CIRCLERADIUS,
                                top + offset - CONDUCTORHEIGHTANGLEOFFSET - NEUTRAL_CIRCLERADIUS,
                                2 * NEUTRAL_CIRCLERADIUS, 2 * NEUTRAL_CIRCLERADIUS
                                );
                            gfx.FillEllipse(circleBrush, circle);
                            gfx.DrawEllipse(pen, circle);
                            gfx.DrawLine(
                                pen, new PointF(left + 30, top + offset + 6 - PE_TIRETSIZE / 2),
                                new PointF(left + 30, top + offset + 6 + PE_TIRETSIZE / 2)
                                );
                        }
                    }

                    // Draw the line at the middle of the component.
                    pen.Width = 2;
                    // The pen was narrowed to 1 for the marks and has been set back to 2 here. The
                    // middle feed line must match the other views.
                    gfx.DrawLine(
                        pen, new PointF(Size.Width / 2, 0), new PointF(Size.Width / 2, VERTICAL_OFFSET)
                        );
                    break;

                default:
                    // Draw the line at the middle of the component.
                    gfx.DrawLine(
                        pen, new PointF(Size.Width / 2, 0), new PointF(Size.Width / 2, VERTICAL_OFFSET)
                        );
                    break;
            }
        }

        /// <summary>
        /// Get the object data for serialization.
        /// </summary>
        /// <param name="info">The serialization info</param>
        /// <param name="context">The streaming context</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SRPMotorLoad.visualMotorStarterType", visualMotorStarterType);
            info.AddValue("SRPMotorLoad.visualConductorType", visualConductorType);
            info.AddValue("SRPMotorLoad.numberOfN", numberOfN);
            info.AddValue("SRPMotorLoad.numberOfP", numberOfP);
            info.AddValue("SRPMotorLoad.numberOfPE", numberOfPE);
            info.AddValue("SRPMotorLoad.numberOfPEN", numberOfPEN);
        }

        /// <summary>
        /// Applies the visual type.
        /// </summary>
        /// <param name="visualMotorStarterTypes">The visual type.</param>
        public void ApplyVisualType(VisualMotorStarterTypes visualMotorStarterTypes)
        {
            // Nothing happens when the type is unchanged. This avoids clearing the region cache
            // and marking the document modified for no reason.
            if (visualMotorStarterType != visualMotorStarterTypes)
            {
                visualMotorStarterType = visualMotorStarterTypes;
                // Clearing the cached region makes the shape's region be rebuilt for the new look.
                m_rgnCache = null;
                if (Root != null)
                {
                    // Root can be null while the node is not yet in a diagram. In that case only
                    // the node itself changes.
                    Root.Modified = true;
                }
            }
        }

        /// <summary>
        /// Disposes the cached GDI objects. The fields are set to null, so a second call skips
        /// them, and a later Render would create new ones.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose the pen only once.
                if (pen != null)
                {
                    pen.Dispose();
                    pen = null;
                }
                // Dispose the brush only once.
                if (brush != null)
                {
                    brush.Dispose();
                    brush = null;
                }
                // Dispose the brush only once.
                if (circleBrush != null)
                {
                    circleBrush.Dispose();
                    circleBrush = null;
                }
            }

            base.Dispose(disposing);
        }

        // Public Methods (1) 

        public void ApplyVisualType(VisualConductorTypes visualConductorType)
        {
            // The counts are recomputed only on a real change. Render reads them directly to
            // decide which marks to draw.
            if (this.visualConductorType != visualConductorType)
            {
                this.visualConductorType = visualConductorType;
                switch (visualConductorType)
                {
                    case VisualConductorTypes.Invisible:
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

                    // Unknown types behave like Invisible: no conductor marks, only the middle
                    // line.
                    default:
                        numberOfN = 0;
                        numberOfP = 0;
                        numberOfPE = 0;
                        numberOfPEN = 0;
                        break;
                }
                m_rgnCache = null;
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }
        }

        #endregion Methods
    }

    #endregion Serialization
}
