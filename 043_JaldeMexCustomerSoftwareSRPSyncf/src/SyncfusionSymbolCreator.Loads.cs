using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Class used to create SRP components shapes.
    /// </summary>
    public partial class SyncfusionSymbolCreator : Diagram.Basics.ISimpleComponentCreator, Diagram.Basics.IComplexeComponentCreator
    {

        #region Create Symbol Functions

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        static private SRPComponent createBtsLightingComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {

            Dictionary<Diagram.VisualFeedTypeOfTypes, FillStyle> visualFeedStyles = new Dictionary<Diagram.VisualFeedTypeOfTypes, FillStyle>();

            // The style is built on a clone so the shared entry in defaultFillStyles is not edited
            // in place. Every other symbol that uses the defaults keeps the plain energized look.
            FillStyle feedStyle = (FillStyle)defaultFillStyles[Diagram.VisualFeedTypeOfTypes.Feed].Clone();
            feedStyle.Color = Color.White;
            feedStyle.ForeColor = FeedColor;
            feedStyle.Type = FillStyleType.Hatch;
            feedStyle.HatchBrushStyle = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;

            // This also works on a clone, for the same reason as the energized style. It differs
            // from the energized style only in ForeColor, so the energized and de-energized states
            // are told apart by the colour of the diagonal-cross hatch on a white ground.
            FillStyle unfeedStyle = (FillStyle)defaultFillStyles[Diagram.VisualFeedTypeOfTypes.Unfeed].Clone();
            unfeedStyle.Color = Color.White;
            unfeedStyle.ForeColor = UnfeedColor;
            unfeedStyle.Type = FillStyleType.Hatch;
            unfeedStyle.HatchBrushStyle = System.Drawing.Drawing2D.HatchStyle.DiagonalCross;
            
            // Dictionary.Add throws on a duplicate key, so each feed state must be added exactly
            // once. Both states are needed so the component has a fill for either state.
            visualFeedStyles.Add(Diagram.VisualFeedTypeOfTypes.Feed, feedStyle);
            visualFeedStyles.Add(Diagram.VisualFeedTypeOfTypes.Unfeed, unfeedStyle);

            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            // This is a resizeable component. It uses its own hatched feed styles instead of
            // defaultFillStyles, and it draws no child shapes here.
            SRPResizeableComponent srpComponent = new SRPResizeableComponent(new SizeF(10f, 5f), SRPComponentTypes.BtsLighting, specificsAnnotationTypes, new SizeF(10f, -45f), defaultLineStyles ,visualFeedStyles, componentNotificationBarItems);
            // The background is hidden so that only the component's own fill is shown.
            srpComponent.ShowBackground = false;
            return srpComponent;
        }


        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createRisingBtsDistributionComponent(System.Collections.ObjectModel.Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            
            Dictionary<Diagram.VisualFeedTypeOfTypes, FillStyle> visualFeedStyles = new Dictionary<Diagram.VisualFeedTypeOfTypes, FillStyle>();

            // Only the base colour changes here: light gray when energized and gray when
            // de-energized. All other fill settings are inherited from the cloned defaults, and
            // the shared defaults stay untouched.
            FillStyle feedStyle = (FillStyle)defaultFillStyles[Diagram.VisualFeedTypeOfTypes.Feed].Clone();
            feedStyle.Color = Color.LightGray;

            FillStyle unfeedStyle = (FillStyle)defaultFillStyles[Diagram.VisualFeedTypeOfTypes.Unfeed].Clone();
            unfeedStyle.Color = Color.Gray;
            
            visualFeedStyles.Add(Diagram.VisualFeedTypeOfTypes.Feed, feedStyle);
            visualFeedStyles.Add(Diagram.VisualFeedTypeOfTypes.Unfeed, unfeedStyle);

            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            SRPResizeableComponent srpComponent = new SRPResizeableComponent(new SizeF(10f, 5f), SRPComponentTypes.RisingBtsDistribution, specificsAnnotationTypes, new SizeF(10f, -45f), defaultLineStyles, visualFeedStyles, componentNotificationBarItems);
            srpComponent.ShowBackground = false;
            return srpComponent;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createPassiveLoadComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            // The component keeps the shared defaultFillStyles, so it looks the same as the other
            // standard loads.
            SRPComponent component = new SRPComponent(new SizeF(40, 45), SRPComponentTypes.PassiveLoad, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, componentNotificationBarItems, OrientationTypes.Vertical);
            component.ShowBackground = false;
            //Build the reference shape : 
            Line lineOut = new Line(new PointF(20f, 0f), new PointF(20f, 15f));

            // The 30x30 body sits below the 15-unit lead and fills the rest of the 45-unit height.
            Syncfusion.Windows.Forms.Diagram.Rectangle rect = new Syncfusion.Windows.Forms.Diagram.Rectangle(5f, 15f, 30f, 30f);

            component.AppendChild(rect);
            component.AppendChild(lineOut);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            // The in port is placed on the horizontal centre of the 40-wide component, at the top
            // end of lineOut, so that wires attach where the lead line starts.
            component.AddInPort(inPort, new PointF(20f, 0f));

            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createLightingLoadComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            SRPComponent component = new SRPComponent(new SizeF(40, 45), SRPComponentTypes.Lighting, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, componentNotificationBarItems, OrientationTypes.Vertical);
            component.ShowBackground = false;

            // Changing epsilon moves all four endpoints of the cross at once. A larger value gives
            // a smaller cross.
            float epsilon = 4f;
            //Build the reference shape : 
            Line lineOut = new Line(new PointF(20f, 0f), new PointF(20f, 15f));
            // Each diagonal is inset by epsilon from the corners of the 30x30 box that holds the
            // circle. With epsilon = 4 the lines run from (9,19) to (31,41) and from (31,19) to
            // (9,41), which keeps the cross from reaching the box corners.
            Line lineIn1 = new Line(new PointF(5 + epsilon, 15 + epsilon), new PointF(35 - epsilon, 45 - epsilon));
            Line lineIn2 = new Line(new PointF(35 - epsilon, 15 + epsilon), new PointF(5 + epsilon, 45 - epsilon));
            Syncfusion.Windows.Forms.Diagram.Ellipse circle = new Syncfusion.Windows.Forms.Diagram.Ellipse(new RectangleF(5f, 15f, 30f, 30f));

            component.AppendChild(circle);
            component.AppendChild(lineOut);
            component.AppendChild(lineIn1);
            component.AppendChild(lineIn2);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            component.AddInPort(inPort, new PointF(20f, 0f));

            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createFakeEndingComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            // Guid.Empty is passed instead of a generated identifier for this placeholder ending.
            SRPFakeEnding component = new SRPFakeEnding(Guid.Empty, new SizeF(40, 10), SRPComponentTypes.FakeEnding, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, null, OrientationTypes.Vertical);
            // Fake endings carry no main annotation, so the label created by the constructor is
            // removed right away. They also get no notification bar items, so null is passed.
            component.RemoveChild(component.MainAnnotation);
            component.ShowBackground = true;
            //Build the reference shape : 
            Line line = new Line(new PointF(20, 0), new PointF(20, 10));
            component.AppendChild(line);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            SyncfusionDiagram.BaseNodes.SRPConnectionPoint outPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainOutPort");

            component.AddInPort(inPort, new PointF(20, 0));
            component.AddOutPort(outPort, new PointF(20, 10));

            // Fake endings use ApplyFakeWpfStyle, while real components use ApplyWpfStyle.
            component.ApplyFakeWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createCouplerFakeEndingComponent(System.Collections.ObjectModel.Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            // The coupler ending is rotated compared with the other endings. Its size is 10x40
            // instead of 40x10, and its orientation is HorizontalRight.
            SRPFakeEnding component = new SRPFakeEnding(Guid.Empty, new SizeF(10, 40), SRPComponentTypes.FakeEnding, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, null, OrientationTypes.HorizontalRight);
            component.RemoveChild(component.MainAnnotation);
            component.ShowBackground = true;
            //Build the reference shape : 
            Line line = new Line(new PointF(1, 20), new PointF(1, 1));
            component.AppendChild(line);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            SyncfusionDiagram.BaseNodes.SRPConnectionPoint outPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainOutPort");

            component.AddInPort(inPort, new PointF(1, 20));
            // The out port is added with AddInOutPortonOut, unlike the plain AddOutPort used by
            // the other endings.
            component.AddInOutPortonOut(outPort, new PointF(1, 1));

            component.ApplyFakeWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createUpsFakeEndingComponent(System.Collections.ObjectModel.Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            SRPFakeEnding component = new SRPFakeEnding(Guid.Empty, new SizeF(40, 10), SRPComponentTypes.FakeEnding, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, null, OrientationTypes.Vertical);
            component.RemoveChild(component.MainAnnotation);
            component.ShowBackground = true;
            //Build the reference shape : 
            Line line = new Line(new PointF(30, 0), new PointF(30, 10));
            component.AppendChild(line);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            SyncfusionDiagram.BaseNodes.SRPConnectionPoint outPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainOutPort");

            component.AddInPort(inPort, new PointF(30, 0));
            component.AddOutPort(outPort, new PointF(30, 10));

            component.ApplyFakeWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createSocketLoadComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            SRPComponent component = new SRPComponent(new SizeF(40, 45), SRPComponentTypes.Socket, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, componentNotificationBarItems, OrientationTypes.Vertical);
            component.ShowBackground = false;
            //Build the reference shape : 
            Line lineOut1 = new Line(new PointF(0, 20), new PointF(0, 0));
            Line lineOut2 = new Line(new PointF(0, 0), new PointF(40, 0));
            Line lineOut3 = new Line(new PointF(40, 0), new PointF(40, 20));
            // The spline goes from (0,20) to (40,20) with its control point at (20,0). Its apex
            // therefore bends up toward the top edge, where the in port sits at (20,0).
            SplineNode splineOut = new SplineNode(new PointF(0, 20), new PointF(40, 20), new PointF(20, 0));

            component.AppendChild(lineOut1);
            component.AppendChild(lineOut2);
            component.AppendChild(lineOut3);
            component.AppendChild(splineOut);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            component.AddInPort(inPort, new PointF(20f, 0f));

            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createMotorLoadComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            SRPMotorLoad component = new SRPMotorLoad(new SizeF(40, 80), SRPComponentTypes.AsynchronousMotor, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, componentNotificationBarItems, OrientationTypes.Vertical);
            component.ShowBackground = false;
            //Build the reference shape : 
            Syncfusion.Windows.Forms.Diagram.Rectangle fakeRectMotor = new Syncfusion.Windows.Forms.Diagram.Rectangle(0f, 0f, 40, 80);
            fakeRectMotor.FillStyle.ColorAlphaFactor = 0;
            fakeRectMotor.Name = FakeBackgroundName;
            fakeRectMotor.LineStyle.LineColor = Color.Transparent;

            // The circle sits in the lower part of the 80-high bounds, from y 45 to 75. The upper
            // space stays empty between the in port at (20,0) and the symbol.
            Syncfusion.Windows.Forms.Diagram.Ellipse circle = new Syncfusion.Windows.Forms.Diagram.Ellipse(5, 45, 30, 30);
            // These four lines draw an "M" inside the circle, which is centred on (20,60) with
            // radius 15. The letter runs from x 15 to 25 and from y 55 to 65, and its middle
            // vertex sits at the circle centre.
            Line line1 = new Line(new PointF(15, 65), new PointF(15, 55));
            Line line2 = new Line(new PointF(15, 55), new PointF(20, 60));
            Line line3 = new Line(new PointF(20, 60), new PointF(25, 55));
            Line line4 = new Line(new PointF(25, 55), new PointF(25, 65));

            component.AppendChild(circle);
            component.AppendChild(line1);
            component.AppendChild(line2);
            component.AppendChild(line3);
            component.AppendChild(line4);
            // The invisible rectangle is appended after the visible parts of the motor symbol.
            component.AppendChild(fakeRectMotor);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            component.AddInPort(inPort, new PointF(20f,0f));

            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent CreateLVPowerTransfomerComponent(System.Collections.ObjectModel.Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            SRPTransformer component = new SRPTransformer(new SizeF(40, 65), SRPComponentTypes.LVLVPowerTransformer, specificsAnnotationTypes, new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, componentNotificationBarItems);
            component.ShowBackground = false;
            //Build the reference shape : 
            Line lineOut = new Line(new PointF(20, 0), new PointF(20, 10));
            // The circle spans y 25 to 55. The gaps from 10 to 25 and from 55 to 65 separate it
            // from the two lead lines: the upper lead ends at y 10, and the lower lead starts at y
            // 55.
            Syncfusion.Windows.Forms.Diagram.Ellipse circle = new Syncfusion.Windows.Forms.Diagram.Ellipse(5, 25, 30, 30);
            Line lineIn = new Line(new PointF(20, 55), new PointF(20, 65));

            // Central ports are turned off on each child. The only connection points left are the
            // explicit in and out ports at (20,0) and (20,65).
            lineOut.EnableCentralPort = false;
            lineIn.EnableCentralPort = false;
            circle.EnableCentralPort = false;

            component.AppendChild(lineOut);
            component.AppendChild(circle);
            component.AppendChild(lineIn);

            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            SyncfusionDiagram.BaseNodes.SRPConnectionPoint outPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainOutPort");
            component.AddInPort(inPort, new PointF(20, 0));
            component.AddOutPort(outPort, new PointF(20, 65));

            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Create an SRP component (shape) considering it's SRPComponentType and the given properties.
        /// </summary>
        /// <param name="specificsAnnotationTypes">Collection of specific annotations for the component</param>
        /// <returns>The SRP component created</returns>
        private static SRPComponent createVariableSpeedDriveComponent(Collection<SyncfusionDiagram.BaseNodes.AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SyncfusionDiagram.BaseNodes.SRPNotificationBarItem> componentNotificationBarItems = initializeComponentNotificationBarItems();
            SRPComponent component = new SRPComponent(new SizeF(40, 55), SRPComponentTypes.VariableSpeedDrive, specificsAnnotationTypes, true, defaultLineStyles, defaultFillStyles, false, null, componentNotificationBarItems, OrientationTypes.Vertical);
            component.ShowBackground = false;
            //Build the reference shape : 
            Line lineOut = new Line(new PointF(20, 0), new PointF(20, 15));
            // The rectangle spans y 15 to 40, between the two 15-unit leads. The leads end at the
            // ports at y 0 and y 55, which is the full height of the component.
            Syncfusion.Windows.Forms.Diagram.Rectangle rect = new Syncfusion.Windows.Forms.Diagram.Rectangle(0, 15, 40, 25);
            Line lineIn = new Line(new PointF(20, 40), new PointF(20, 55));
            // The diagonal runs from the top-right corner of the rectangle, (40,15), to its
            // bottom-left corner, (0,40). It splits the box into two halves.
            Line line = new Line(new PointF(40, 15), new PointF(0, 40));

            // One wave is drawn in each half: this one in the upper-left half and the next one in
            // the lower-right half. Both stay inside the rectangle, whose y range is 15 to 40.
            CurveNode curve1 = new CurveNode(new PointF[] { new Point(5, 25), new Point(8, 22), new Point(11, 27),
        new Point(14, 23) });

            CurveNode curve2 = new CurveNode(new PointF[] { new Point(25, 35), new Point(28, 32), new Point(31, 37),
       new Point(34, 33) });

            component.AppendChild(lineOut);
            component.AppendChild(rect);
            component.AppendChild(lineIn);
            component.AppendChild(line);
            component.AppendChild(curve1);
            component.AppendChild(curve2);


            SyncfusionDiagram.BaseNodes.SRPConnectionPoint inPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainInPort");
            SyncfusionDiagram.BaseNodes.SRPConnectionPoint outPort = new SyncfusionDiagram.BaseNodes.SRPConnectionPoint("MainOutPort");
            component.AddInPort(inPort, new PointF(20, 0));
            component.AddOutPort(outPort, new PointF(20, 55));

            component.ApplyWpfStyle();
            return component;
        }

        #endregion Create Symbol Functions
    }
}
