using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

using Syncfusion.Windows.Forms.Diagram;
using JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.MVC
{
    /// <summary>	
    /// Represents the User defined handle renderer.
    /// </summary>	
    // We don't want the default render arrows at the corners and sides
    // rotate.  The decorations are to be drawn elsewhere.
    public class SRPHandleRenderer : UserHandleRenderer
    {
        private static Color zallanexGreen = Color.FromArgb(93, 194, 00);
        /// <summary>
        /// Initializes a new instance of the <see cref="SRPHandleRenderer"/> class.
        /// </summary>
        public SRPHandleRenderer()
            :base()
        {
            // Transparent colours hide any default handle painting that still runs in the base
            // class.
            m_handleColor = Color.Transparent;
            m_handleDisabledColor = Color.Transparent;
            m_handleOutlineColor = Color.Transparent;
        }

        /// <summary>
        /// Empty overrides stop the base renderer from drawing endpoints, selection, rotation and
        /// vertex handles; selection shows only as the outlines drawn below.
        /// </summary>
        public override void DrawEndPoint(Graphics gfx, EndPoint endPoint, PointF ptPosition)
        {
        }

        // Summary:
        //     draws the line active anchors for the line.
        //
        // Parameters:
        //   gfx:
        //     Target graphics.
        //
        //   endPointContainer:
        //     Node for which the endpoints are drawn.
        public override void DrawEndPoints(Graphics gfx, Node endPointContainer)
        {
        }
        /// <summary>
        /// Draws the selection handles for node
        /// </summary>
        /// <param name="gfx">The GFX.</param>
        /// <param name="node">The node.</param>
        public override void DrawSelectionHandles(Graphics gfx, Node node)
        {
        }

        public override void DrawRotationHandle(System.Drawing.Graphics gfx, Node node)
        {
        }

        public override void DrawSelectionHandles(System.Drawing.Graphics gfx, Node node, bool bWithoutRotation)
        {
        }

        public override void DrawSelectionHandles(System.Drawing.Graphics gfx, Node node, RectangleF rcBoundary, System.Drawing.Drawing2D.Matrix mtxTransform, bool bWithoutRotation)
        {
        }

        public override void DrawVertexHandles(System.Drawing.Graphics gfx, PathNode node)
        {
        }
        //Draw visual group outlines for multiselects, switches, and power converters
        public override void OutlineBoundingRectangle(Graphics gfx, Node node)
        {
            List<Node> nodes = new List<Node>();
            List<Dictionary<SRPComponent, int>> indexes = new List<Dictionary<SRPComponent, int>>();
            Dictionary<SRPComponent, List<SRPGroup>> components = new Dictionary<SRPComponent, List<SRPGroup>>();

            PseudoGroup group = node as PseudoGroup;

            Dictionary<SRPGroup, VisualGroup> visualGroups = new Dictionary<SRPGroup, VisualGroup>();

            //whats selected is a multiselect, get the children
            if (group != null)
            {
                // For a multi-selection, every child of the pseudo group is outlined; any other
                // node is outlined on its own.
                for (int i = 0; i < group.ChildCount; i++)
                {
                    nodes.Add(group.GetChild(i));
                }
            }
            //theres only one node, its probably a switch or power converter
            else
            {
                nodes.Add(node);
            }

            foreach (Node n in nodes)
            {

                SRPGroup childGroup = n as SRPGroup;

                if (childGroup != null)
                {
                    //on a switch we need to refresh the paths before drawing
                    childGroup.BoundingPath();

                    //get all the indexes for converters that interact with this node
                    if (childGroup.OutputStartBreakablePathIndex != null)
                    {
                        // Entries in indexes and components are filled but not read later in this
                        // method.
                        indexes.Add(childGroup.OutputStartBreakablePathIndex);
                    }

                    if (childGroup.InputStartBreakablePathIndex != null)
                    {
                        indexes.Add(childGroup.InputStartBreakablePathIndex);
                    }

                    //find this childs visual boundary
                    visualGroups.Add(childGroup, new VisualGroup(childGroup.BoundingPath()));

                    //get the converters that the child group interacts with
                    foreach (KeyValuePair<SRPComponent, int> item in childGroup.OutputStartBreakablePathIndex)
                    {
                        visualGroups[childGroup].AddStartOutputBreakablePathIndex(item.Key, item.Value);
                    }
                    foreach (KeyValuePair<SRPComponent, int> item in childGroup.InputStartBreakablePathIndex)
                    {
                        visualGroups[childGroup].AddStartInputBreakablePathIndex(item.Key, item.Value);
                    }
                    foreach (KeyValuePair<SRPComponent, int> item in childGroup.OutputEndBreakablePathIndex)
                    {
                        visualGroups[childGroup].AddEndOutputBreakablePathIndex(item.Key, item.Value);
                    }
                    foreach (KeyValuePair<SRPComponent, int> item in childGroup.InputEndBreakablePathIndex)
                    {
                        visualGroups[childGroup].AddEndInputBreakablePathIndex(item.Key, item.Value);
                    }

                    //store which childgroups interact with a converter
                    foreach(SRPComponent component in childGroup.OutputStartBreakablePathIndex.Keys)
                    {
                        if(!components.ContainsKey(component))
                        {
                            components.Add(component, new List<SRPGroup>());
                        }
                        components[component].Add(childGroup);
                    }
                    foreach (SRPComponent component in childGroup.InputStartBreakablePathIndex.Keys)
                    {
                        if (!components.ContainsKey(component))
                        {
                            components.Add(component, new List<SRPGroup>());
                        }
                        components[component].Add(childGroup);
                    }

                }
                
            }
            //try to merge visual groups
            bool check= false;
            VisualGroup[] groups = new VisualGroup [visualGroups.Count];
            visualGroups.Values.CopyTo(groups, 0);
            // Pairwise merging repeats until a full pass merges nothing, so chains (a joins b, b
            // joins c) end up as one group. A merged group is nulled out of the array.
            while (!check)
            {
                check = true;

                for (int i = 0; i < groups.Length; i++)
                {
                    VisualGroup a = groups[i];
                    if (a != null)
                    {
                        for (int j = i + 1; j < groups.Length; j++)
                        {
                            VisualGroup b = groups[j];

                            //try to merge the current visual groups
                            if (b != null && a.Merge(b) == 1)
                            {
                                groups[j] = null;
                                check = false;
                            }
                        }
                    }
                }
            }

            Dictionary<VisualGroup, PointF[]> paths = new Dictionary<VisualGroup, PointF[]>();

            for (int i = 0; i < groups.Length; i++)
            {
                // The ContainsKey check stops a group that appears twice in the array from being
                // drawn twice.
                if (groups[i] != null && !paths.ContainsKey(groups[i]))
                {
                    paths.Add(groups[i], groups[i].Path());
                }
            }

            //draw the currently merged visual groups
            foreach (PointF[] path in paths.Values)
            {
                if(path!=null)
                {
                    GraphicsState graphicsState = gfx.Save();
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    gfx.SmoothingMode = SmoothingMode.AntiAlias;
                    // Dividing the width by PageScale keeps the outline about 2 units wide at any
                    // zoom, e.g. a scale of 2 gives a pen width of 1.
                    using (Pen highlightPen = new Pen(zallanexGreen, 2 / gfx.PageScale))
                    {
                        highlightPen.DashStyle = DashStyle.Solid;
                        gfx.DrawPolygon(highlightPen, path);
                        using (Brush highlightBrush = new SolidBrush(zallanexGreen))
                        {
                            gfx.FillPolygon(highlightBrush, path);
                        }
                    }
                    gfx.Restore(graphicsState);
                }
                else
                {
                    // A group with no path falls back to the base outline of the whole selected
                    // node, once for each such path.
                    base.OutlineBoundingRectangle(gfx, node);
                }

            } 
            
            //draw the highlights for redundant transformer labels
            foreach (Node childNode in nodes)
            {
                SRPGroup childGroup = childNode as SRPGroup;
                if(childGroup != null && childGroup.MainAnnotation != null)
                {
                    // Saved and restored around each label, so the transform multiplied in below
                    // does not build up across groups.
                    GraphicsState graphicsState = gfx.Save();
                    gfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    gfx.SmoothingMode = SmoothingMode.AntiAlias;
                    RectangleF annotationBoundary = childGroup.MainAnnotation.AnnotationBoudingRectangle;
                    if (annotationBoundary != RectangleF.Empty)
                    {
                        using (Matrix mtx = childGroup.GetTransformations())
                        {
                            // The group transform is combined with the annotation's own, so the
                            // rounded rectangle follows the label's position and rotation.
                            mtx.Multiply(childGroup.MainAnnotation.GetTransformations());
                            // The label highlight is twice as thick as the group outline and is
                            // drawn without a fill, so the label text stays readable.
                            using (Pen highlightPen = new Pen(zallanexGreen, 4 / gfx.PageScale))
                            {
                                highlightPen.DashStyle = DashStyle.Solid;
                                gfx.MultiplyTransform(mtx);
                                using (GraphicsPath path = PathFactory.CreateRoundRectangle(annotationBoundary.Location, annotationBoundary.Size, 4))
                                {
                                    gfx.DrawPath(highlightPen, path);
                                }
                            }
                        }
                    }
                    gfx.Restore(graphicsState);
                }
            }
        }

    }//END CLASS DEFINITION SRPHandleRenderer
}
