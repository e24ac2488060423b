using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes;
using JaldeMex.CustomerSoftware.SRP.Diagram;


namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Class of the BTS component.
    /// </summary>
    [Serializable()]
    public class SRPBts :  SRPComponent, ISRPDynamicDirectLinkVisual
    {
        #region Private Members

        /// <summary>
        /// Defines the type of the link between 
        /// the related to the component.
        /// </summary>
        private VisualDirectLink visualDirectLink;
        /// <summary>
        /// Defines the pen used to draw the component.
        /// </summary>
        Pen pen;
        /// <summary>
        /// Defines the brush used to draw the component.
        /// </summary>
        SolidBrush brush;
        #endregion

        #region Constructor

        /// <summary>
        /// Prevents the default constructor.
        /// </summary>
        /// <param name="size">Defines the size of the component.</param>
        /// <param name="componentType">Defines the type of the component.</param>
        /// <param name="isRigid">Defines if the node is rigid.</param>
        /// <param name="lineStyles">Defines the line style of each flow type.</param>
        /// <param name="fillStyles">Defines the fill style of the component.</param>
        /// <param name="hasActionBar">Defines if the component has an action bar.</param>
        /// <param name="actionBarItems">Defines the action bar items of the component.</param>
        /// <param name="notificationBarItems">Defines the notification bar items of the component.</param>
        /// <param name="isInHorizontalCircuit">Defines if the radio station is vertical.</param>
        public SRPBts(SizeF size, SRPComponentTypes componentType, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, (Collection<AnnotationConfiguration>)null, new SizeF(5, 5),isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0, isInHorizontalCircuit)
        {
        }

        /// <summary>
        /// Prevents the default constructor.
        /// </summary>
        /// <param name="size">Defines the size of the component.</param>
        /// <param name="componentType">Defines the type of the component.</param>
        /// <param name="specificAnnotationTypes">Defines the collection of the specific annotations of the component.</param>
        /// <param name="isRigid">Defines if the node is rigid.</param>
        /// <param name="lineStyles">Defines the line style of each flow type.</param>
        /// <param name="fillStyles">Defines the fill style of the component.</param>
        /// <param name="hasActionBar">Defines if the component has an action bar.</param>
        /// <param name="actionBarItems">Defines the action bar items of the component.</param>
        /// <param name="notificationBarItems">Defines the notification bar items of the component.</param>
        /// <param name="isInHorizontalCircuit">Defines if the radio station is vertical.</param>
        public SRPBts(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType,  specificAnnotationTypes,new SizeF(5, 5), isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, 0, isInHorizontalCircuit)
        {
        }

       /// <summary>
        /// Prevents the default constructor.
        /// </summary>
        /// <param name="size">Defines the size of the component.</param>
        /// <param name="componentType">Defines the type of the component.</param>
        /// <param name="specificAnnotationTypes">Defines the collection of the specific annotations of the component.</param>
        /// <param name="annotationOffset">Defines the offset between the component and the specific annotation.</param>
        /// <param name="isRigid">Defines if the node is rigid.</param>
        /// <param name="lineStyles">Defines the line style of each flow type.</param>
        /// <param name="fillStyles">Defines the fill style of the component.</param>
        /// <param name="hasActionBar">Defines if the component has an action bar.</param>
        /// <param name="actionBarItems">Defines the action bar items of the component.</param>
        /// <param name="notificationBarItems">Defines the notification bar items of the component.</param>
        /// <param name="notificationBarItemsOffset">Defines the offset forthe notification bar items.</param>
        /// <param name="isInHorizontalCircuit">Defines if the radio station is vertical.</param>
        public SRPBts(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, SizeF annotationOffset, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, float notificationBarItemsOffset, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, annotationOffset, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, notificationBarItemsOffset, isInHorizontalCircuit)
        {
        }

        /// <summary>
        /// Defines the copy constructor of the class.
        /// </summary>
        /// <param name="source">Defines the other instance.</param>
        public SRPBts(SRPBts source)
            : this(source, true)
        {
        }

        /// <summary>
        /// Defines the copy constructor of the class.
        /// </summary>
        /// <param name="source">Defines the other instance.</param>
        /// <param name="complete">Defines if it is a complete clone.</param>
        public SRPBts(SRPBts source, bool complete)
            : base(source, complete)
        {
            // The look is copied only by this constructor; the base constructor receives the
            // complete flag, while the look is copied whether or not the clone is complete.
            visualDirectLink = source.visualDirectLink;
        }

        /// <summary>
        /// Defines the Dynamic Type constructor.
        /// </summary>
        /// <param name="info">The object data.</param>
        /// <param name="context">The streaming context.</param>
        protected SRPBts(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            foreach (SerializationEntry entry in info)
            {
                switch (entry.Name)
                {
                    case "SRPBts.visualDirectLink": visualDirectLink = (VisualDirectLink)entry.Value; break;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overrided the Clone method.
        /// </summary>
        /// <returns>A component node object</returns>
        public override object Clone()
        {
            // The one-argument copy constructor forwards complete as true to the base, so Clone
            // gives a complete copy.
            SRPBts node = new SRPBts(this);
            return (node);
        }

        /// <summary>
        /// Overrided the Clone method.
        /// </summary>
        /// <returns>A component node object</returns>
        public override object PartialClone()
        {
            // Passing false asks the base for a partial copy; the look is still copied by the
            // constructor.
            SRPBts node = new SRPBts(this, false);
            return (node);
        }

        /// <summary>
        /// Called when serialization.
        /// </summary>
        /// <param name="info">The objects data.</param>
        /// <param name="context">The streaming context.</param>
        protected override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("SRPBts.visualDirectLink", visualDirectLink);
        }

        /// <summary>
        /// Apply the visual type.
        /// </summary>
        /// <param name="visualDirectLink">The type of the link between 
        /// the city and the main transmission line.</param>
        public void ApplyVisualType(VisualDirectLink visualDirectLink)
        {
            // Applying the current look again is a no-op, so the region cache is kept and the
            // diagram is not flagged as changed.
            if (this.visualDirectLink != visualDirectLink)
            {
                this.visualDirectLink = visualDirectLink;
                // Clearing the region cache makes the next hit test or redraw rebuild the outline
                // for the new look instead of reusing the old one.
                m_rgnCache = null;
                // A node not yet attached to a diagram has no Root, so there is nothing to flag as
                // changed.
                if (Root != null)
                    Root.Modified = true;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Paints the current object.
        /// </summary>
        /// <param name="gfx">The graphic to draw with.</param>
        protected override void Render(Graphics gfx)
        {
            // In the single-line look the action bar is hidden on every paint; the other looks
            // leave its visibility unchanged.
            if (visualDirectLink == VisualDirectLink.Line)
            {
                if (ActionBar != null)
                    ActionBar.Visible = false;
            }

            switch (visualDirectLink)
            {
                case VisualDirectLink.Line:
                    // Switching to the single line drops any children named Ellipse1, Line1, Line2
                    // and Ellipse2 before drawing, so they do not show alongside the plain line;
                    // only this case removes them.
                    RemoveChild(GetChildByName("Ellipse1"), true);
                    RemoveChild(GetChildByName("Line1"), true);
                    RemoveChild(GetChildByName("Line2"), true);
                    RemoveChild(GetChildByName("Ellipse2"), true);                    
                    if (pen == null)
                    {
                        // The pen and brush are created lazily on first paint and kept in fields,
                        // which are not set by the copy or serialization constructors, so each
                        // copy builds its own.
                        pen = LineStyle.CreatePen();
                        pen.Width = 1;                       
                    }
                    pen.Color = LineStyle.LineColor;
                    if (brush == null)
                    {
                        brush = new SolidBrush(pen.Color);
                    }
                    brush.Color = pen.Color;
                    // A new 2-wide pen built on the brush replaces the cached one on every Line
                    // paint, so the width of 1 set above is never what gets drawn; the stroke
                    // always takes the brush colour, which was just synced to LineStyle.LineColor.
                    pen.Dispose();
                    pen = new Pen(brush, 2);
                    // The single vertical line sits at x 20 and runs 60 units, from y 0 to y 60.
                    gfx.DrawLine(pen, new PointF(20, 0), new PointF(20, 60));
                    break;

                case VisualDirectLink.Star:
                    if (pen == null)
                    {
                        pen = LineStyle.CreatePen();
                        pen.Width = 1;
                    }
                    pen.Color = LineStyle.LineColor;
                    if (brush == null)
                    {
                        brush = new SolidBrush(pen.Color);
                    }
                    brush.Color = pen.Color; 

                    // As in the Line case, the pen is rebuilt from the brush with width 2 on each
                    // paint, so both strokes and fills share the current LineStyle.LineColor.
                    pen.Dispose();
                    pen = new Pen(brush, 2);
                    // The upper dot is a 4x4 circle at x 18 to 22, centred on x 20 like the single
                    // line; it is both stroked and filled so it reads as solid.
                    gfx.DrawEllipse(pen, 18, 0, 4, 4);
                    gfx.FillEllipse(brush, 18, 0, 4, 4);
                    // Two parallel lines 4 units apart (x 18 and x 22) run between the dots, from
                    // y 4 to y 56, so they meet the 4x4 ellipses at each end without overlapping
                    // them.
                    gfx.DrawLine(pen, new PointF(18, 4), new PointF(18, 56));
                    gfx.DrawLine(pen, new PointF(22, 4), new PointF(22, 56));
                    // The lower dot spans y 56 to 60, so the drawing covers the same 0 to 60
                    // height as the single line in the Line case.
                    gfx.DrawEllipse(pen, 18, 56, 4, 4);
                    gfx.FillEllipse(brush, 18, 56, 4, 4);
                    break;

                // Nothing is drawn for this look, and no children are removed, so only the base
                // rendering appears.
                case VisualDirectLink.None:                  
                    break;
            }

            // The base rendering runs after the look is drawn, so whatever it paints lies on top
            // of the lines and dots.
            base.Render(gfx);
        }
        #endregion
    }
}
