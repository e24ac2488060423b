using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Drawing.Drawing2D;

using Syncfusion.Windows.Forms.Diagram;

using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using JaldeMex.CustomerSoftware.SRP.Export;
using JaldeMex.CustomerSoftware.SRP.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// Class associated to SRPSymbol, in the context of a Syncfusion Diagram realization.
    /// </summary>
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
        /// <summary>
        /// Creates a MV Switchgear with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createMVSwitchgearComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            //  On creer adapte le fillstyle par defaut a nos besoins.
            Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles = new Dictionary<VisualFeedTypeOfTypes,FillStyle>();
            // The default fill styles are cloned before their colour is changed, so the feed and
            // unfeed colours go into this symbol's own dictionary and the shared defaults keep
            // their original colours.
            FillStyle defaultFeedFillStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Feed].Clone();
            defaultFeedFillStyle.Color = FeedColor;
            FillStyle defaultUnfeedFillStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Unfeed].Clone();
            defaultUnfeedFillStyle.Color = UnfeedColor;
            fillStyles.Add(VisualFeedTypeOfTypes.Feed, defaultFeedFillStyle);
            fillStyles.Add(VisualFeedTypeOfTypes.Unfeed, defaultUnfeedFillStyle);

            //  On creer le symbole proprement dit.
            SRPComponent component = new SRPComponent(new SizeF(40f, 30f), SRPComponentTypes.MVSwitchgear, specificsAnnotationTypes, true, defaultLineStyles, fillStyles, false, null, null, OrientationTypes.Vertical);
            //line top:
            Line topLine = new Line(new PointF(20f, 0f), new PointF(20f, 10f));
            // The 10 by 10 box spans y 10 to 20 and is centred on x 20, so the top lead ending at
            // y 10 and the bottom lead starting at y 20 both touch its edges.
            Syncfusion.Windows.Forms.Diagram.Rectangle switchgear = new Syncfusion.Windows.Forms.Diagram.Rectangle(15f, 10f, 10f, 10f);
            //line bottom:
            Line bottomLine = new Line(new PointF(20f, 20f), new PointF(20f, 30f));

            // Attention l'ordre est important, en effet le premier child sera le texte!
            component.AppendChild(topLine);
            component.AppendChild(switchgear);
            component.AppendChild(bottomLine);
            

            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            // The in port is added first so that the first port is the input. Here it is the top
            // end at y 0, and the out port is the bottom end at y 30.
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            // The in and out ports are placed exactly on the ends of the top and bottom leads, so
            // connectors attach where the drawing ends.
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 30f));
            // ApplyWpfStyle is called last, after all children and ports have been added.
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a MV Protection with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createMVProtectionComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            //  On creer adapte le fillstyle par defaut a nos besoins.
            Dictionary<VisualFeedTypeOfTypes, FillStyle> fillStyles =
                new Dictionary<VisualFeedTypeOfTypes, FillStyle>();
            // As in the switchgear, the shared defaults are cloned so that recolouring them here
            // does not change the styles of other symbols.
            FillStyle defaultFeedFillStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Feed].Clone();
            defaultFeedFillStyle.Color = FeedColor;
            FillStyle defaultUnfeedFillStyle = (FillStyle)defaultFillStyles[VisualFeedTypeOfTypes.Unfeed].Clone();
            defaultUnfeedFillStyle.Color = UnfeedColor;
            fillStyles.Add(VisualFeedTypeOfTypes.Feed, defaultFeedFillStyle);
            fillStyles.Add(VisualFeedTypeOfTypes.Unfeed, defaultUnfeedFillStyle);

            // Each call to the initializer creates a fresh collection, so items are not shared
            // between symbols.
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();

            //  On creer le symbole proprement dit.
            SRPComponent component = new SRPMVProtection(new SizeF(40f, 30f), SRPComponentTypes.MVProtection , specificsAnnotationTypes, new SizeF(5f,10f), true, defaultLineStyles, fillStyles, false, null, notificationBarItemsCollection, false, false, OrientationTypes.Vertical);
            //line top:
            Line topLine = new Line(new PointF(20f, 0f), new PointF(20f, 10f));
            // The geometry is the same as the MV switchgear: a 10 by 10 box between the two leads
            // on x 20. Only the component class, the notification bar and the extra constructor
            // arguments differ.
            Syncfusion.Windows.Forms.Diagram.Rectangle switchgear = new Syncfusion.Windows.Forms.Diagram.Rectangle(15f, 10f, 10f, 10f);
            //line bottom:
            Line bottomLine = new Line(new PointF(20f, 20f), new PointF(20f, 30f));

            // Attention l'ordre est important, en effet le premier child sera le texte!
            component.AppendChild(topLine);
            component.AppendChild(switchgear);
            component.AppendChild(bottomLine);
            

            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 30f));
            component.ApplyWpfStyle();
            return component;
        }


        /// <summary>
        /// Creates a Power transformer with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createPowerTransformerComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            // The transformer gives each of the first two notification items its own tooltip table
            // with Automatic and Manual entries. This relies on the shared initializer returning
            // at least two items, both of type SRPNotificationImageSwitcherItem. With fewer items
            // the indexer throws; with another item type the "as" cast yields null and the
            // property access throws.
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();
            ((notificationBarItemsCollection[0] as SRPNotificationImageSwitcherItem)).ToolTipStates = new Dictionary<string, string>();
            ((notificationBarItemsCollection[0] as SRPNotificationImageSwitcherItem)).ToolTipStates.Add("Automatic", "");
            ((notificationBarItemsCollection[0] as SRPNotificationImageSwitcherItem)).ToolTipStates.Add("Manual", "");

            ((notificationBarItemsCollection[1] as SRPNotificationImageSwitcherItem)).ToolTipStates = new Dictionary<string, string>();
            ((notificationBarItemsCollection[1] as SRPNotificationImageSwitcherItem)).ToolTipStates.Add("Automatic", "");
            ((notificationBarItemsCollection[1] as SRPNotificationImageSwitcherItem)).ToolTipStates.Add("Manual", "");

            // The transformer is 65 units tall, not 60 like the cables and breakers, so its output
            // port sits at y 65 and the bottom lead runs from 55 to 65 to end exactly on it.
            SRPTransformer component = new SRPTransformer(new SizeF(40f, 65f), SRPComponentTypes.PowerTransformer, specificsAnnotationTypes, new SizeF(5f, 10f), true, defaultLineStyles, defaultFillStyles, notificationBarItemsCollection);
            // The background is turned off so that only the leads and the ellipse are drawn.
            component.ShowBackground = false;

            //line top:
            Line topLine = new Line(new PointF(20f, 0f), new PointF(20f, 10f));
            // The ellipse spans x 5 to 35 and y 25 to 55, so its centre is x 20, the same axis as
            // both leads. Its bottom edge meets the bottom lead at y 55. The top lead stops at y
            // 10, which leaves a 15-unit gap above the ellipse.
            Ellipse headTransfo = new Ellipse(5f, 25f, 30f, 30f);
            //line bottom:
            Line bottomLine = new Line(new PointF(20f, 55f), new PointF(20f, 65f));
            // Central ports are turned off on all three shapes, so the only connection points this
            // symbol exposes are the in and out ports added below.
            topLine.EnableCentralPort = false;
            bottomLine.EnableCentralPort = false;
            headTransfo.EnableCentralPort = false;

            // Attention l'ordre est important, en effet le premier child sera le texte!
            component.AppendChild(topLine);
            component.AppendChild(headTransfo);
            component.AppendChild(bottomLine);

            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            // The in port is on the top lead end at y 0 and the out port on the bottom lead end at
            // y 65.
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 65f));
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a cable with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createCableComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();

            //  On creer le symbole proprement dit.
            SRPCable component = new SRPCable(new SizeF(40f, 60f), SRPComponentTypes.Cable, specificsAnnotationTypes, new SizeF(5f, 5f), false, defaultLineStyles, defaultFillStyles, notificationBarItemsCollection, OrientationTypes.Vertical);

            // Each end dot is a 4-unit ellipse whose edge touches the port. For example, x 18 plus
            // half of 4 gives centre x 20, and the bottom dot spans y 56 to 60. The centre line
            // runs from 4 to 56 so it joins the two dots without overlapping them.
            Ellipse ellipeUp = new Ellipse(18f, 0f, 4f, 4f);
            Ellipse ellipeBottom = new Ellipse(18f, 56f, 4f, 4f);
            // The "Filled" tag marks these dots. Whatever reads the tag is not shown here.
            ellipeUp.Tag = "Filled";
            ellipeBottom.Tag = "Filled";

            //line centre:
            Line centreLine = new Line(new PointF(20f, 4f), new PointF(20f, 56f));

            // Attention l'ordre est important, en effet le premier child sera le texte!
            
            component.AppendChild(ellipeUp);
            component.AppendChild(centreLine);
            component.AppendChild(ellipeBottom);
           
            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            // The ports sit on the outer edges of the end dots, at y 0 and y 60.
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 60f));
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a MVCable with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createMVCableComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();

            //  On creer le symbole proprement dit.
            SRPCable component = new SRPCable(new SizeF(40f, 60f), SRPComponentTypes.MVCable, specificsAnnotationTypes, new SizeF(5f, 5f), true, defaultLineStyles, defaultFillStyles, notificationBarItemsCollection, OrientationTypes.Vertical);
            // The same dot and line layout as the plain cable: 4-unit end dots and a line from y 4
            // to 56.
            Ellipse ellipeUp = new Ellipse(18f, 0f, 4f, 4f);
            Ellipse ellipeBottom = new Ellipse(18f, 56f, 4f, 4f);
            ellipeUp.Tag = "Filled";
            ellipeBottom.Tag = "Filled";
            //line centre:
            Line centreLine = new Line(new PointF(20f, 4f), new PointF(20f, 56f));

            // Attention l'ordre est important, en effet le premier child sera le texte!
            component.AppendChild(ellipeUp);
            component.AppendChild(centreLine);
            component.AppendChild(ellipeBottom);

           
            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 60f));
            component.ApplyWpfStyle();
            // Only the MV cable gets the ring visual type, and it is applied after ApplyWpfStyle.
            // Apart from that and the constructor flag, it is built the same way as the plain
            // cable.
            component.ApplyVisualType(VisualConductorTypes.RingSymbol);
            return component;
        }

       
        /// <summary>
        /// Creates a BTS with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createBtsComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();

            //  On creer le symbole proprement dit.
            SRPComponent component = new SRPComponent(new SizeF(40f, 60f), SRPComponentTypes.BtsLink, specificsAnnotationTypes, false, defaultLineStyles, defaultFillStyles, false, null, notificationBarItemsCollection, OrientationTypes.Vertical);
            // The busbar link is drawn as two parallel lines at x 18 and x 22, 2 units either side
            // of the port axis at x 20. They fit inside the 4-unit end dots.
            Ellipse ellipeUp = new Ellipse(18f, 0f, 4f, 4f);
            Ellipse ellipeBottom = new Ellipse(18f, 56f, 4f, 4f);
            ellipeUp.Tag = "Filled";
            ellipeBottom.Tag = "Filled";

            //line centre:
            Line centreLine1 = new Line(new PointF(18f, 4f), new PointF(18f, 56f));
            //line centre:
            Line centreLine2 = new Line(new PointF(22f, 4f), new PointF(22f, 56f));

            component.AppendChild(ellipeUp);
            component.AppendChild(centreLine1);
            component.AppendChild(centreLine2);
            component.AppendChild(ellipeBottom);

           
            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 60f));
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a coupler cable with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createCouplerCableComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();

            //  On creer le symbole proprement dit.
            SRPCouplerCable component = new SRPCouplerCable(new SizeF(100f, 40f), SRPComponentTypes.Cable, specificsAnnotationTypes, new SizeF(5f, 5f), false, defaultLineStyles, defaultFillStyles, notificationBarItemsCollection, OrientationTypes.HorizontalLeft);

            // The coupler is the cable layout turned horizontal inside a 100 by 40 box. The dots
            // sit at x 0 and x 96, centred on y 20, and the line runs from x 4 to x 96.
            Ellipse ellipeUp = new Ellipse(0f, 18f, 4f, 4f);
            Ellipse ellipeBottom = new Ellipse(96f, 18f, 4f, 4f);
            ellipeUp.Tag = "Filled";
            ellipeBottom.Tag = "Filled";

            //line centre:
            Line centreLine = new Line(new PointF(4f, 20f), new PointF(96f, 20f));

            // Attention l'ordre est important, en effet le premier child sera le texte!
            component.AppendChild(ellipeUp);
            component.AppendChild(centreLine);
            component.AppendChild(ellipeBottom);

            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            // On the horizontal coupler the in port is on the left edge at x 0 and the out port on
            // the right edge at x 100.
            component.AddInPort(mainInPort, new PointF(0f, 20f));
            component.AddOutPort(mainOutPort, new PointF(100f, 20f));
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a coupler btslink with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createCouplerBtsComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();

            //  On creer le symbole proprement dit.
            SRPComponent component = new SRPComponent(new SizeF(100f, 40f), SRPComponentTypes.BtsLink, specificsAnnotationTypes, false, defaultLineStyles, defaultFillStyles, false, null, notificationBarItemsCollection, OrientationTypes.HorizontalLeft);
            // The horizontal busbar coupler uses twin lines at y 18 and y 22 around the port axis
            // at y 20, the same 4-unit spacing as the vertical link.
            Ellipse ellipeUp = new Ellipse(0f, 18f, 4f, 4f);
            Ellipse ellipeBottom = new Ellipse(96f, 18f, 4f, 4f);
            ellipeUp.Tag = "Filled";
            ellipeBottom.Tag = "Filled";

            //line centre:
            Line centreLine1 = new Line(new PointF(4f, 18f), new PointF(96f, 18f));
            //line centre:
            Line centreLine2 = new Line(new PointF(4f, 22f), new PointF(96f, 22f));

            component.AppendChild(ellipeUp);
            component.AppendChild(centreLine1);
            component.AppendChild(centreLine2);
            component.AppendChild(ellipeBottom);

           
            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            component.AddInPort(mainInPort, new PointF(0f, 20f));
            component.AddOutPort(mainOutPort, new PointF(100f, 20f));
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a circuit breaker with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createCircuitBreakerComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            // The breakers are the only symbols here that get an action bar, built by the switch
            // action initializer, in addition to the notification bar.
            Collection<SRPActionBarItem> actionBarItemsCollection = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();
            SRPDDROwner component = new SRPDDROwner(new SizeF(40f, 60f), SRPComponentTypes.CircuitBreaker, specificsAnnotationTypes, new SizeF(5f, 10f), true, defaultLineStyles, defaultFillStyles, true, actionBarItemsCollection, notificationBarItemsCollection, false, false, OrientationTypes.Vertical);
            component.ShowBackground = false;
            
            //line top:
            Line topLine = new Line(new PointF(20f, 0f), new PointF(20f, 20f));
            //line switchgear 1:
            Line switchgearLine1 = new Line(new PointF(15f, 5f), new PointF(25f, 15f));
            Line switchgearLine2 = new Line(new PointF(15f, 15f), new PointF(25f, 5f));
            //line top:
            Line switchgearTopLine = new Line(new PointF(15f, 20f), new PointF(25f, 20f));
            //line switchgear .2
            Line switchgearBottomLine = new Line(new PointF(10f, 20f), new PointF(20f, 40f));
            //line bottom:
            Line bottomLine = new Line(new PointF(20f, 40f), new PointF(20f, 60f));

            component.AppendChild(topLine);
            component.AppendChild(switchgearLine1);
            component.AppendChild(switchgearLine2);
            component.AppendChild(switchgearTopLine);
            component.AppendChild(switchgearBottomLine);
            component.AppendChild(bottomLine);

            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 60f));
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Creates a circuit breaker for motor load with the specified specifics annotation.
        /// </summary>
        /// <param name="specificsAnnotationTypes">The specifics annotation list.</param>
        /// <returns>The created syncfusion component.</returns>
        private static SRPComponent createCircuitBreakerForMotorLoadComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPActionBarItem> actionBarItemsCollection = initializeSwicthActionBarItems();
            Collection<SRPNotificationBarItem> notificationBarItemsCollection = initializeComponentNotificationBarItems();
            SRPMotorLoadDDROwner component = new SRPMotorLoadDDROwner(new SizeF(40f, 120f), SRPComponentTypes.MotorLoadCircuitBreaker, specificsAnnotationTypes, new SizeF(5f, 10f), true, defaultLineStyles, defaultFillStyles, true, actionBarItemsCollection, notificationBarItemsCollection, false, false, OrientationTypes.Vertical);
            component.ShowBackground = false;

            //line top:
            Line topLine = new Line(new PointF(20f, 0f), new PointF(20f, 20f));
            //line switchgear 1:
            Line switchgearLine1 = new Line(new PointF(15f, 5f), new PointF(25f, 15f));
            Line switchgearLine2 = new Line(new PointF(15f, 15f), new PointF(25f, 5f));
            //line top:
            Line switchgearTopLine = new Line(new PointF(15f, 20f), new PointF(25f, 20f));
            //line switchgear .2
            Line switchgearBottomLine = new Line(new PointF(10f, 20f), new PointF(20f, 40f));
            //line bottom:
            Line bottomLine = new Line(new PointF(20f, 40f), new PointF(20f, 60f));

            component.AppendChild(topLine);
            component.AppendChild(switchgearLine1);
            component.AppendChild(switchgearLine2);
            component.AppendChild(switchgearTopLine);
            component.AppendChild(switchgearBottomLine);
            component.AppendChild(bottomLine);

            // Fait en sorte que le premier port est en entree.
            SRPConnectionPoint mainInPort = new SRPConnectionPoint("MainInPort");
            SRPConnectionPoint mainOutPort = new SRPConnectionPoint("MainOutPort");
            component.AddInPort(mainInPort, new PointF(20f, 0f));
            component.AddOutPort(mainOutPort, new PointF(20f, 120f));
            component.ApplyWpfStyle();
            return component;
        }



   }

}
