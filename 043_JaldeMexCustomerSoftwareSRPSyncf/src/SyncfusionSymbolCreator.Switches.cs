#region Using
using System.Collections.Generic;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using Syncfusion.Windows.Forms.Diagram;
using System.Drawing;
using Rectangle = Syncfusion.Windows.Forms.Diagram.Rectangle;


#endregion Using

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
        #region Create SRPComponent

        /// <summary>
        /// Builds a horizontal 100x40 circuit breaker coupler fed from above at its left end and
        /// leaving at its right end (100,20).
        /// </summary>
        private static SRPComponent createLeftCouplerCircuitBreakerComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItems = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            //left coupler circuitBreaker
            SRPDDROwner sRPCoupler = new SRPDDROwner(new SizeF(100, 40), SRPComponentTypes.CircuitBreaker, specificsAnnotationTypes,
                            new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, true, actionBarItems,
                                notificationBarItems, false, true, OrientationTypes.HorizontalLeft);

            // The background is hidden so that only the drawn lines show.
            sRPCoupler.ShowBackground = false;
            //upper entering arrow
            Line upperIncomingLine = new Line(new PointF(1, 1), new PointF(1, 20));
            Line basicLine = new Line(new PointF(1, 20), new PointF(20, 20));
            Line feedDetectorCouplerLeftLine = new Line(new PointF(20, 15), new PointF(20, 25));
            Line exitingLineToTopOfCircuitBreaker = new Line(new PointF(20, 30), new PointF(40, 20));
            Line circuitBreakerExitingLine = new Line(new PointF(40, 20), new PointF(100, 20));

            //follow the body of circuitBreaker
            Line pole1Right = new Line(new PointF(5, 15), new PointF(15, 25));
            Line pole1Left = new Line(new PointF(5, 25), new PointF(15, 15));

            //and add to node
            sRPCoupler.AppendChild(upperIncomingLine);
            sRPCoupler.AppendChild(basicLine);
            sRPCoupler.AppendChild(pole1Right);
            sRPCoupler.AppendChild(pole1Left);
            sRPCoupler.AppendChild(feedDetectorCouplerLeftLine);
            sRPCoupler.AppendChild(exitingLineToTopOfCircuitBreaker);
            sRPCoupler.AppendChild(circuitBreakerExitingLine);

            SRPConnectionPoint inputPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint outPort = new SRPConnectionPoint("MainOutPort");

            // The input is a two-way port placed at the top end of the upper incoming line (1,1),
            // not on the horizontal axis, so the coupler is fed from above on its left side.
            sRPCoupler.AddInOutPortonIn(inputPort, new PointF(1, 1));

            sRPCoupler.AddOutPort(outPort, new PointF(100, 20));

            sRPCoupler.ApplyWpfStyle();
            return sRPCoupler;
        }

        /// <summary>
        /// Builds the mirror of the left coupler breaker: it enters at (0,20) on the left and its
        /// two-way port is at the top right (100,0).
        /// </summary>
        private static SRPComponent createRightCouplerCircuitBreakerComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItems = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            //right coupler circuitBreaker
            SRPDDROwner sRPCoupler = new SRPDDROwner(new SizeF(100, 40), SRPComponentTypes.CircuitBreaker, specificsAnnotationTypes,
                            new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, true, actionBarItems,
                                notificationBarItems, false, false, OrientationTypes.HorizontalRight);

            sRPCoupler.ShowBackground = false;
            Line incomingLineToCircuitBreaker = new Line(new PointF(0, 20), new PointF(60, 20));
            Line verticalLinkLine = new Line(new PointF(60, 15), new PointF(60, 25));
            Line exitingLineToTopOfCircuitBreaker = new Line(new PointF(60, 30), new PointF(80, 20));
            Line circuitBreakerExitingLine = new Line(new PointF(80, 20), new PointF(100, 20));
            Line verticalSourceLine = new Line(new PointF(100, 0), new PointF(100, 20));


            //follow the body of circuitBreaker
            Line pole1Right = new Line(new PointF(45, 15), new PointF(55, 25));
            Line pole1Left = new Line(new PointF(45, 25), new PointF(55, 15));

            //and add to node
            sRPCoupler.AppendChild(incomingLineToCircuitBreaker);
            sRPCoupler.AppendChild(pole1Right);
            sRPCoupler.AppendChild(verticalLinkLine);
            sRPCoupler.AppendChild(exitingLineToTopOfCircuitBreaker);
            sRPCoupler.AppendChild(circuitBreakerExitingLine);
            sRPCoupler.AppendChild(verticalSourceLine);
            sRPCoupler.AppendChild(pole1Left);


            SRPConnectionPoint inputPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint outPort = new SRPConnectionPoint("MainOutPort");

            sRPCoupler.AddInPort(inputPort, new PointF(0, 20));
            // The output is a two-way port at the top of the vertical source line (100,0), which
            // mirrors the left coupler whose two-way port is on its input side.
            sRPCoupler.AddInOutPortonOut(outPort, new PointF(100, 0));

            sRPCoupler.ApplyWpfStyle();
            return sRPCoupler;
        }



        /// <summary>
        /// Builds the left coupler with a switch instead of a breaker; it uses the same size and
        /// ports as the left coupler breaker.
        /// </summary>
        private static SRPComponent createLeftCouplerSwitchComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItems = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            //left coupler switch
            SRPDDROwner sRPCoupler = new SRPDDROwner(new SizeF(100, 40), SRPComponentTypes.Switch, specificsAnnotationTypes,
                            new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, true, actionBarItems,
                                notificationBarItems, false, true, OrientationTypes.HorizontalLeft);

            sRPCoupler.ShowBackground = false;
            //upper entering arrow
            Line upperIncomingLine = new Line(new PointF(1, 1), new PointF(1, 20));
            Line basicLine = new Line(new PointF(1, 20), new PointF(20, 20));
            Line exitingLineToTopOfSwitch = new Line(new PointF(20, 30), new PointF(40, 20));
            Line switchExitingLine = new Line(new PointF(40, 20), new PointF(100, 20));
            Line couplerLine = new Line(new PointF(20, 16), new PointF(20, 24));
            // A 6x6 circle at (21,17) marks the pivot of the switch blade.
            Ellipse rotationPoint = new Ellipse(new RectangleF(21, 17, 6, 6));

            //and add to node
            sRPCoupler.AppendChild(upperIncomingLine);
            sRPCoupler.AppendChild(basicLine);
            sRPCoupler.AppendChild(exitingLineToTopOfSwitch);
            sRPCoupler.AppendChild(switchExitingLine);
            sRPCoupler.AppendChild(couplerLine);
            sRPCoupler.AppendChild(rotationPoint);

            SRPConnectionPoint inputPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint outPort = new SRPConnectionPoint("MainOutPort");

            sRPCoupler.AddInOutPortonIn(inputPort, new PointF(1, 1));

            sRPCoupler.AddOutPort(outPort, new PointF(100, 20));

            sRPCoupler.ApplyWpfStyle();
            return sRPCoupler;
        }

        /// <summary>
        /// Same shapes as createFuseComponent, but the node is 120 high and the output port sits at
        /// (20,120), below the last drawn line, which ends at y=60.
        /// </summary>
        private static SRPComponent createFuseForMotorLoadComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItems = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            // The motor-load owner type gives this fuse its own behaviour; the drawing itself does
            // not differ from the plain fuse.
            SRPMotorLoadDDROwner sRPFuse = new SRPMotorLoadDDROwner(new SizeF(40, 120), SRPComponentTypes.FuseCombinationUnit, specificsAnnotationTypes,
                            new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, true, actionBarItems,
                                notificationBarItems, true, false, OrientationTypes.Vertical);

            sRPFuse.ShowBackground = false;
            Line upperLine = new Line(new PointF(20, 0), new PointF(20, 5));
            Line bodyFirstLine = new Line(new PointF(10, 5), new PointF(20, 25));
            Line bodySecondLine = new Line(new PointF(20, 25), new PointF(20, 60));
            Line couplerLine = new Line(new PointF(16, 5), new PointF(24, 5));
            Ellipse rotationPoint = new Ellipse(new RectangleF(17, 6, 6, 6));
            Rectangle motorLoadRectangle = new Rectangle(new RectangleF(16, 38, 8, 16));

            sRPFuse.AppendChild(upperLine);
            sRPFuse.AppendChild(bodyFirstLine);
            sRPFuse.AppendChild(bodySecondLine);
            sRPFuse.AppendChild(couplerLine);
            sRPFuse.AppendChild(rotationPoint);
            sRPFuse.AppendChild(motorLoadRectangle);
            


            SRPConnectionPoint inputPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint outPort = new SRPConnectionPoint("MainOutPort");

            sRPFuse.AddInPort(inputPort, new PointF(20, 0));
            sRPFuse.AddOutPort(outPort, new PointF(20, 120));

            sRPFuse.ApplyWpfStyle();
            // Set after ApplyWpfStyle so this width is not overwritten by it; the motor-load
            // rectangle is drawn at width 1 while the other shapes keep the styled width.
            motorLoadRectangle.LineStyle.LineWidth = 1;

            return sRPFuse;
        }

        /// <summary>
        /// Builds a vertical 40x60 fuse with its input at the top (20,0) and its output at the
        /// bottom (20,60).
        /// </summary>
        private static SRPComponent createFuseComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItems = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            SRPDDROwner sRPFuse = new SRPDDROwner(new SizeF(40, 60), SRPComponentTypes.FuseCombinationUnit, specificsAnnotationTypes,
                            new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, true, actionBarItems,
                                notificationBarItems, true, false, OrientationTypes.Vertical);

            sRPFuse.ShowBackground = false;
            Line upperLine = new Line(new PointF(20, 0), new PointF(20, 5));
            Line bodyFirstLine = new Line(new PointF(10, 5), new PointF(20, 25));
            Line bodySecondLine = new Line(new PointF(20, 25), new PointF(20, 60));
            Line couplerLine = new Line(new PointF(16, 5), new PointF(24, 5));
            Ellipse rotationPoint = new Ellipse(new RectangleF(17, 6, 6, 6));
            Rectangle motorLoadRectangle = new Rectangle(new RectangleF(16, 38, 8, 16)); 


            sRPFuse.AppendChild(upperLine);
            sRPFuse.AppendChild(bodyFirstLine);
            sRPFuse.AppendChild(bodySecondLine);
            sRPFuse.AppendChild(couplerLine);
            sRPFuse.AppendChild(rotationPoint);
            sRPFuse.AppendChild(motorLoadRectangle);


            SRPConnectionPoint inputPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint outPort = new SRPConnectionPoint("MainOutPort");

            sRPFuse.AddInPort(inputPort,  new PointF(20, 0));
            sRPFuse.AddOutPort(outPort, new PointF(20, 60));

            sRPFuse.ApplyWpfStyle();
            // Set after ApplyWpfStyle so this width is not overwritten by it; same rule as in the
            // motor-load fuse.
            motorLoadRectangle.LineStyle.LineWidth = 1;
            return sRPFuse;
        }

        /// <summary>
        /// Initialize an Action bar item with the two icon for the switch state
        /// </summary>
        /// <returns>the collection with the unique action bar item created</returns>
        private static Collection<SRPActionBarItem> initializeSwicthActionBarItems()
        {
            Bitmap imageHigh = BaseNodesResources.InterOn;
            Bitmap imageLow = BaseNodesResources.InterOff;

            Dictionary<string, string> toolTip = new Dictionary<string, string>();
            // The "Selected" state uses the open tooltip and "Unselected" the closed one, so the
            // toggle's selected state stands for an open breaker.
            toolTip.Add("Selected", BaseNodesResources.ToolTip_CBOpen);
            toolTip.Add("Unselected", BaseNodesResources.ToolTip_CBClosed);

            // The first image goes with the high state and the second with the low state; swapping
            // them shows the opposite switch state.
            SRPActionBarItem actionBarItem = new SRPActionBarToggleButtonItem(
                                                                            imageHigh,
                                                                            imageLow,
                                                                            SRPActionBarItemActionType.SwitchState,
                                                                            new SizeF(40, 21),
                                                                            toolTip);

            Collection<SRPActionBarItem> actionBarItems = new Collection<SRPActionBarItem>();
            actionBarItems.Add(actionBarItem);

            return actionBarItems;
        }

        /// <summary>
        /// Initialize the manual lock image for automatic (none) and manual case.
        /// </summary>
        /// <returns>the collection with the differents notificationBarItem created</returns>
        /// <remarks>Can not contain all the automatic cases</remarks>
        private static Collection<SRPNotificationBarItem> initializeComponentNotificationBarItems()
        {
            Collection<SRPNotificationBarItem> notificationBarItems = new Collection<SRPNotificationBarItem>();

            Dictionary<string, Bitmap> iconsList = new Dictionary<string, Bitmap>();
            Dictionary<string, string> toolTip = new Dictionary<string, string>();

            //Manual Choice state
            iconsList.Add("Automatic", BaseNodesResources.Empty);
            iconsList.Add("Manual", BaseNodesResources.CloseCadenas);

            // An empty tooltip goes with the Empty icon, so the automatic state shows neither
            // picture nor text.
            toolTip.Add("Automatic", "");
            toolTip.Add("Manual", BaseNodesResources.ToolTip_LockedSolution);
            SRPNotificationBarItem notificationBarItem = new SRPNotificationImageSwitcherItem(iconsList, SRPNotificationBarItemType.ManualChoiceState, toolTip);
            notificationBarItems.Add(notificationBarItem);
            
            //Manual Choice state DDR
            toolTip = new Dictionary<string, string>();
            toolTip.Add("Automatic", "");
            toolTip.Add("Manual", BaseNodesResources.ToolTip_LockedDDRSolution);
            SRPNotificationBarItem notificationBarItemDDR = new SRPNotificationImageSwitcherItem(iconsList, SRPNotificationBarItemType.ManualDDRChoiceState, toolTip);
            notificationBarItems.Add(notificationBarItemDDR);

            //Solution
            iconsList = new Dictionary<string, Bitmap>();
            toolTip = new Dictionary<string, string>();
            iconsList.Add("Ok", BaseNodesResources.Empty);
            iconsList.Add("Warning", BaseNodesResources.Warning);
            iconsList.Add("Error", BaseNodesResources.Error);
            // "None" shows the Help icon with no tooltip, while "Ok" shows nothing at all.
            iconsList.Add("None", BaseNodesResources.Help);

            toolTip.Add("Ok", "");
            toolTip.Add("Warning", BaseNodesResources.ToolTip_SolutionWarning);
            toolTip.Add("Error", BaseNodesResources.ToolTip_SolutionError);
            toolTip.Add("None", "");
            notificationBarItem = new SRPNotificationImageSwitcherItem(iconsList, SRPNotificationBarItemType.SolutionState, toolTip);
            notificationBarItems.Add(notificationBarItem);


            //Selectivity state
            iconsList = new Dictionary<string, Bitmap>();
            toolTip = new Dictionary<string, string>();
            iconsList.Add("Selectif", BaseNodesResources.Empty);
            iconsList.Add("NotSelectif", BaseNodesResources.Warning);

            toolTip.Add("Selectif", "");
            toolTip.Add("NotSelectif", BaseNodesResources.ToolTip_DescriminationWarning);
            notificationBarItem = new SRPNotificationImageSwitcherItem(iconsList, SRPNotificationBarItemType.SelectivityState, toolTip);
            notificationBarItems.Add(notificationBarItem);

            return notificationBarItems;
        }

        /// <summary>
        /// Builds a vertical 40x60 switch; the blade pivot sits at y=20, lower than on the fuse, so
        /// the upper line is 20 long.
        /// </summary>
        private static SRPComponent createSwitchComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItems = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            SRPDDROwner sRPSwitch = new SRPDDROwner(new SizeF(40, 60), SRPComponentTypes.Switch, specificsAnnotationTypes,
                            new SizeF(5, 10), true, defaultLineStyles, defaultFillStyles, true, actionBarItems,
                                notificationBarItems, false, false, OrientationTypes.Vertical);

            sRPSwitch.ShowBackground = false;
            Line upperLine = new Line(new PointF(20, 0), new PointF(20, 20));
            Line bodyFirstLine = new Line(new PointF(10, 20), new PointF(20, 40));
            Line bodySecondLine = new Line(new PointF(20, 40), new PointF(20, 60));
            Line couplerLine = new Line(new PointF(16, 20), new PointF(24, 20));
            Ellipse rotationPoint = new Ellipse(new RectangleF(17, 21, 6, 6));

            sRPSwitch.AppendChild(upperLine);
            sRPSwitch.AppendChild(bodyFirstLine);
            sRPSwitch.AppendChild(bodySecondLine);
            sRPSwitch.AppendChild(couplerLine);
            sRPSwitch.AppendChild(rotationPoint);


            SRPConnectionPoint inputPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint outPort = new SRPConnectionPoint("MainOutPort");

            sRPSwitch.AddInPort(inputPort, new PointF(20, 0));
            
            sRPSwitch.AddOutPort(outPort, new PointF(20, 60));

            sRPSwitch.ApplyWpfStyle();

            return sRPSwitch;
        }

        /// <summary>
        /// Builds the busbar as a resizeable component with fed and unfed fills in FeedColor and
        /// UnfeedColor; unlike the switches it has no action bar.
        /// </summary>
        private static SRPComponent createBusbarComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles = new Dictionary<VisualFeedTypeOfTypes, FillStyle>();
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();
            // The default fill styles are cloned before recolouring so that defaultFillStyles,
            // shared by every component, keeps its own colours.
            FillStyle fedFill = defaultFillStyles[VisualFeedTypeOfTypes.Feed].Clone() as FillStyle;
            fedFill.Color = FeedColor;
            FillStyle unfedFill = defaultFillStyles[VisualFeedTypeOfTypes.Unfeed].Clone() as FillStyle;
            unfedFill.Color = UnfeedColor;
            fillStyles.Add(VisualFeedTypeOfTypes.Feed, fedFill);
            fillStyles.Add(VisualFeedTypeOfTypes.Unfeed, unfedFill);          

            // No child shapes are added; the busbar is drawn only from its fill styles, starting
            // at a 10x5 size.
            SRPResizeableComponent sRPBusbar = new SRPResizeableComponent(new SizeF(10, 5), SRPComponentTypes.Busbar, specificsAnnotationTypes,
                           new SizeF(10, -45), defaultLineStyles, fillStyles, notificationBarItems);

            sRPBusbar.ShowBackground = false;
            return sRPBusbar;
        }

        /// <summary>
        /// Builds the busway run like the busbar, but with transparent fills; only the component
        /// type and the colours differ.
        /// </summary>
        private static SRPComponent createBtsDistributionComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles = new Dictionary<VisualFeedTypeOfTypes, FillStyle>();
            // Cloned like the busbar fills; both fed and unfed states are set to transparent, so
            // the busway run shows no fill colour whether it is fed or not.
            FillStyle fedFill = defaultFillStyles[VisualFeedTypeOfTypes.Feed].Clone() as FillStyle;
            fedFill.Color = Color.Transparent;
            FillStyle unfedFill = defaultFillStyles[VisualFeedTypeOfTypes.Unfeed].Clone() as FillStyle;
            unfedFill.Color = Color.Transparent;
            fillStyles.Add(VisualFeedTypeOfTypes.Feed, fedFill);
            fillStyles.Add(VisualFeedTypeOfTypes.Unfeed, unfedFill);
            Collection<SRPNotificationBarItem> notificationBarItems = initializeComponentNotificationBarItems();

            SRPResizeableComponent sRPBusDistribution = new SRPResizeableComponent(new SizeF(10, 5), SRPComponentTypes.BtsDistribution, specificsAnnotationTypes,
                           new SizeF(10, -45), defaultLineStyles, fillStyles, notificationBarItems);

            sRPBusDistribution.ShowBackground = false;
            return sRPBusDistribution;
        }        

        #endregion Create SRPComponent
    }
}
