using System.Collections.ObjectModel;
using System.Drawing;
using System.Xml.Serialization;
using JaldeMex.CustomerSoftware.SRP.Diagram;
using JaldeMex.CustomerSoftware.SRP.Diagram.Basics;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram
{
    /// <summary>
    /// SyncfusionSymbolCreator.
    /// </summary>
    public partial class SyncfusionSymbolCreator : ISimpleComponentCreator, IComplexeComponentCreator
    {
        /// <summary>
        /// Builds the capacitor symbol inside a 40 x 50 box; every line and port coordinate below
        /// is in that local space, so changing the size means moving them too.
        /// </summary>
        private static SRPComponent createCapacitorComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationItems = initializeComponentNotificationBarItems();
            SRPComponent component = new SRPComponent(new SizeF(40, 50), SRPComponentTypes.Capacitor, specificsAnnotationTypes, new SizeF(5, 5), true, defaultLineStyles, defaultFillStyles, false, null, notificationItems, 0, OrientationTypes.Vertical);
            component.ShowBackground = false;

            // Lines on capacitor symbol
            Line line1 = new Line(new PointF(20, 0), new PointF(20, 10));
            // The lead splits at (20,10) into two slanted legs that leave a gap between (11,23)
            // and (9,27) on the left and between (29,23) and (31,27) on the right; lines 8, 9, 12
            // and 13 cross those gaps.
            Line line2 = new Line(new PointF(20, 10), new PointF(11, 23));
            Line line3 = new Line(new PointF(9, 27), new PointF(0, 40));
            line3.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            Line line4 = new Line(new PointF(0, 40), new PointF(18, 40));
            line4.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            // The base stops at x 18 and restarts at x 23, matching the two vertical plates drawn
            // at x 18 and x 23.
            Line line5 = new Line(new PointF(23, 40), new PointF(40, 40));
            line5.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            Line line6 = new Line(new PointF(40, 40), new PointF(31, 27));
            line6.LineStyle.LineJoin = System.Drawing.Drawing2D.LineJoin.Round;
            Line line7 = new Line(new PointF(29, 23), new PointF(20, 10));
            Line line8 = new Line(new PointF(7, 20), new PointF(15, 26));
            Line line9 = new Line(new PointF(5, 24), new PointF(13, 30));
            Line line10 = new Line(new PointF(18, 35), new PointF(18, 45));
            Line line11 = new Line(new PointF(23, 35), new PointF(23, 45));
            Line line12 = new Line(new PointF(25, 26), new PointF(33, 20));
            Line line13 = new Line(new PointF(28, 30), new PointF(36, 24));

            component.AppendChild(line1);
            component.AppendChild(line2);
            component.AppendChild(line3);
            component.AppendChild(line4);
            component.AppendChild(line5);
            component.AppendChild(line6);
            component.AppendChild(line7);
            component.AppendChild(line8);
            component.AppendChild(line9);
            component.AppendChild(line10);
            component.AppendChild(line11);
            component.AppendChild(line12);
            component.AppendChild(line13);
            // Port
            SRPConnectionPoint inCapacitor = new SRPConnectionPoint("MainInPort");
            // The in-port sits at (20,0), the top end of the first lead line, so wires attach
            // where the drawing starts.
            component.AddInPort(inCapacitor, new PointF(20, 0));

            // Called after all children and ports are added, so the style also reaches them.
            component.ApplyWpfStyle();
            return component;
        }

        /// <summary>
        /// Builds the UPS symbol inside a 60 x 100 box; all coordinates below are local to it.
        /// </summary>
        private static SRPComponent createUpsComponent(Collection<AnnotationConfiguration> specificsAnnotationTypes)
        {
            Collection<SRPNotificationBarItem> notificationItems = initializeComponentNotificationBarItems();
            JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes.SRPUps component = new JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.SRPNodes.SRPUps(new SizeF(60, 100), SRPComponentTypes.Ups, specificsAnnotationTypes,  true, defaultLineStyles, defaultFillStyles, false, null, notificationItems, OrientationTypes.Vertical);
            component.ShowBackground = false;

            // Lines on UPS symbol
            Line line1 = new Line(new PointF(15, 0), new PointF(15, 15));
            // This stub starts at y 5, so it does not reach the hidden port at (45,0).
            Line line2 = new Line(new PointF(45, 5), new PointF(45, 15));
            Line line3 = new Line(new PointF(30, 45), new PointF(30, 55));
            Syncfusion.Windows.Forms.Diagram.Rectangle rect = new Syncfusion.Windows.Forms.Diagram.Rectangle(5f, 15f, 50f, 30f);
            Line line4 = new Line(new PointF(5, 45), new PointF(55, 15));

            CurveNode curve1 = new CurveNode(new PointF[4] { new System.Drawing.Point(15, 25), new System.Drawing.Point(18, 22), new System.Drawing.Point(21, 27), new System.Drawing.Point(24, 23) });
            CurveNode curve2 = new CurveNode(new PointF[4] { new System.Drawing.Point(35, 35), new System.Drawing.Point(38, 32), new System.Drawing.Point(41, 37), new System.Drawing.Point(44, 33) });

            // The rectangle is appended first so the lines and curves are drawn over it.
            component.AppendChild(rect);
            component.AppendChild(line1);
            component.AppendChild(line2);
            component.AppendChild(line3);
            component.AppendChild(line4);
            component.AppendChild(curve1);
            component.AppendChild(curve2);

            // Port
            SRPConnectionPoint inUps = new SRPConnectionPoint("MainInPort");
            component.AddInPort(inUps, new PointF(15, 0));
            SRPConnectionPoint inUps2 = new SRPConnectionPoint("DirectInPort");
            component.AddInPort(inUps2, new PointF(45, 0));
            // Hidden after it is added; it is still part of the component but not shown.
            inUps2.Visible = false;
            SRPConnectionPoint outUps = new SRPConnectionPoint("MainOutPort");
            // The out-port is at the bottom edge (y 100), 45 units below the end of the output
            // line at y 55.
            component.AddOutPort(outUps, new PointF(30, 100));

            component.ApplyWpfStyle();
            return component;
        }
    }
}
