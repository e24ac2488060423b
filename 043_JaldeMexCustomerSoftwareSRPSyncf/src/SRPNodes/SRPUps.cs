using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Runtime.Serialization;
using System.Diagnostics.CodeAnalysis;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes
{
    /// <summary>
    /// Model to render a ups
    /// </summary>

    #region Target Script Code Analysis Exception
#pragma warning disable 1034
#pragma warning disable 1591
// This should not be checked, since this is just a node
    [Serializable]
    [SuppressMessage("Microsoft.Usage", "CA2240:ImplementISerializableCorrectly")]
#pragma warning restore 1591
    #endregion
    public class SRPUps : SRPComponent, ISRPDynamicUpsVisual, ISRPDynamicUpsTransfoVisual
    {
        private VisualUpsTypes visualUpsType;
        private VisualTransfoUpsTypes visualTransfoUpsTypes;

        /// <summary>
        /// The pen and brushes are kept between renders and released only in Dispose.
        /// </summary>
        private Pen pen;
        private SolidBrush brush;
        private SolidBrush circleBrush;



        /// <summary>
        /// Creating a copy of the source
        /// </summary>
        /// <param name="source">The object being copied</param>
        public SRPUps(SRPUps source) : this(source, true) {}

        /// <summary>
        /// Constructor for SRPUps
        /// </summary>
        /// <param name="source">The object being copied</param>
        /// <param name="complete">Indicate whether the parameter of the object are copied or not</param>
        public SRPUps(SRPUps source, bool complete)
            : base(source, complete)
        {
            visualUpsType = source.visualUpsType;
            visualTransfoUpsTypes = source.visualTransfoUpsTypes;
        }


        /// <summary>
        /// Constructor for SRPUPS
        /// </summary>
        /// <param name="size">Size of the component</param>
        /// <param name="componentType">Type of the SRPComponent</param>
        /// <param name="specificAnnotationTypes">Annotation types the component will display</param>
        /// <param name="isRigid">True if the component is rigid</param>
        /// <param name="lineStyles">Dictionnary name of the node with its corresponding line style</param>
        /// <param name="fillStyles">Dictionnary name of the node with its corresponding fill style</param>
        /// <param name="hasActionBar">True if the action bar have to be show</param>
        /// <param name="actionBarItems">Items given to the actionBar of the node</param>
        /// <param name="notificationBarItems">Items given to the notification of the node</param>
        /// <param name="isInHorizontalCircuit">True if it is in horizontal orientation in its circuit</param>
        public SRPUps(SizeF size, SRPComponentTypes componentType, Collection<AnnotationConfiguration> specificAnnotationTypes, bool isRigid, Dictionary<VisualFeedTypeOfTypes, LineStyle> lineStyles, Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles, bool hasActionBar, Collection<SRPActionBarItem> actionBarItems, Collection<SRPNotificationBarItem> notificationBarItems, OrientationTypes isInHorizontalCircuit)
            : base(size, componentType, specificAnnotationTypes, isRigid, lineStyles, fillStyles, hasActionBar, actionBarItems, notificationBarItems, isInHorizontalCircuit)
        { }


        #region Cloning
        /// <summary>
        /// Creates a partial copy (ie without Root, Child, Ports and Behaviors filled) of the object
        /// </summary>
        /// <returns>A partial copy of the objects completed by a reference to the copy</returns>
        public override object PartialClone()
        {
            return new SRPUps(this, false);
        }

        /// <summary>
        /// Provides an implementation for System.ICloneable.Clone()
        /// </summary>
        /// <returns>Return a copy of the current object: not a call to ICloneable</returns>
        public override object Clone()
        {
            return new SRPUps(this);
        }


        #endregion Cloning

        #region Serialization

        /// <summary>
        /// Initializes a new instance from serialized data
        /// </summary>
        /// <param name="info">The Serialisation info to get data</param>
        /// <param name="context">THe serialisation context</param>
        protected SRPUps(SerializationInfo info, StreamingContext context)
            : base(info, context)
        { }


        #endregion Serialization

        /// <summary>
        /// Renders a node in the given Graphics.
        /// </summary>
        /// <param name="gfx">The Graphics in which to render. </param>
        protected override void Render(Graphics gfx)
        {
            base.Render(gfx);
            if (pen == null)
                pen = this.LineStyle.CreatePen();
            // The width and colour are reset on every render because the cached pen may have been
            // created from an earlier line style.
            pen.Width = 2;
            pen.Color = this.LineStyle.LineColor;
            if (brush == null)
                brush = new SolidBrush(pen.Color);
            brush.Color = pen.Color;

            switch (this.visualUpsType)
            {
                case VisualUpsTypes.Mutualized:
                    // Mutualized, a horizontal line across the top joins the bypass to the main
                    // input. Separated, only a short stub is drawn at x = 45, to its own input.
                    gfx.DrawLine(pen, new PointF(15f, 5f), new PointF(46f, 5f));
                    break;
                case VisualUpsTypes.NotMutualized:
                    gfx.DrawLine(pen, new PointF(45f, 3f), new PointF(45f, 5f));
                    break;
            }

            // Draw main body lines

            switch (this.visualTransfoUpsTypes)
            {
                case VisualTransfoUpsTypes.WithTransformer:
                    // Two overlapping circles, offset by 15 vertically, draw the double-winding
                    // transformer. Without a transformer, it draws a straight line over the same
                    // span.
                    gfx.DrawEllipse(pen, 15, 55, 30, 30);
                    gfx.DrawEllipse(pen, 15, 70, 30, 30);
                    break;

                case VisualTransfoUpsTypes.NoTransformer:
                    gfx.DrawLine(pen, new PointF(30f, 55),
                                            new PointF(30f, 100f));
                    break;
                default:
                    break;
            }

        }

        #region ISRPDynamicUpsVisual Members
        /// <summary>
        /// Function that makes modification of the component with the given type. Called after a creation (Ctr+Z) or when the user wants to change the type of visibility of the component
        /// </summary>
        /// <param name="visualUpsType">Type of UPS visualisation</param>
        public void ApplyVisualType(VisualUpsTypes visualUpsType)
        {
            if (this.visualUpsType != visualUpsType)
            {
                this.visualUpsType = visualUpsType;
                // The DirectInPort in-port is shown only for a separated bypass. Only the
                // first port with that name is changed. If none exists, only the visual changes.
                switch (visualUpsType)
                {
                    case VisualUpsTypes.Mutualized:
                        foreach (SRPConnectionPoint connectionPoint in InPorts)
                        {
                            if (connectionPoint.CustomName == "DirectInPort")
                            {
                                connectionPoint.Visible = false;
                                break;
                            }
                        }
                        break;
                    case VisualUpsTypes.NotMutualized:
                        foreach (SRPConnectionPoint connectionPoint in InPorts)
                        {
                            if (connectionPoint.CustomName == "DirectInPort")
                            {
                                connectionPoint.Visible = true;
                                break;
                            }
                        }
                        break;
                }
                // The cache is cleared and the root flagged only on a real change, so reapplying
                // the same type causes no redraw or dirty state.
                m_rgnCache = null;
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }

        }
        #endregion ISRPVisibility Members

        #region ISRPDynamicUpsTransfoVisual Members

        /// <summary>
        /// Function that makes modification of the component with the given type. Called after a creation (Ctr+Z) or when the user wants to change the type of visibility of the component
        /// </summary>
        /// <param name="visualTransfoUpsTypes">Type of UPS Transformer visualisation</param>
        public void ApplyVisualType(VisualTransfoUpsTypes visualTransfoUpsTypes)
        {
            if (this.visualTransfoUpsTypes != visualTransfoUpsTypes)
            {
                this.visualTransfoUpsTypes = visualTransfoUpsTypes;

                m_rgnCache = null;
                if (Root != null)
                {
                    Root.Modified = true;
                }
            }

        }
        #endregion ISRPVisibility Members

        /// <summary>
        /// Overriden to dispose the drawing resources.
        /// </summary>
        /// <param name="disposing">true to dispose, false to finalize.</param>
        protected override void Dispose(bool disposing)
        {
            // Drawing resources are released only on explicit disposal. Fields are set to null so
            // a later Render would create them again.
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
