// Stand-in for helper classes of Syncfusion's Windows Forms diagram library (Syncfusion.Diagram.Base, paid,
// not served) that the editor's own tools and groups call: geometry, hit testing of selection handles,
// unique child names, tool cursors. Called members only, written from their callers.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Syncfusion.Windows.Forms.Diagram
{
    public static class CommonUsedValues
    {
        /// <summary>Handles of a selection box, numbered clockwise from the top-left one.</summary>
        public const int ALLOWED_BOX_POSTIONS_NUMBER = 8;
        public const int ALLOWED_BOX_POSTIONS_NUMBER_FLIPPED_X = 8;
        public const int ALLOWED_BOX_POSTIONS_NUMBER_FLIPPED_Y = 12;
        public const int DEF_MIN_RESIZE_SIZE = 1;
        public const float DEF_RIGHT_ANGLE = 90f;
        public const float fDEF_ANGLE_CURSOR_CHANGE = 22.5f;
    }

    public static class Geometry
    {
        public static PointF AppendMatrix(PointF pt, Matrix mtx) { PointF[] pts = { pt }; mtx.TransformPoints(pts); return pts[0]; }

        public static RectangleF AppendMatrix(RectangleF rect, Matrix mtx)
        {
            PointF[] pts = { rect.Location, new PointF(rect.Right, rect.Top), new PointF(rect.Right, rect.Bottom), new PointF(rect.Left, rect.Bottom) };
            mtx.TransformPoints(pts);
            return CreateRect(pts);
        }

        public static Point ConvertPoint(PointF pt) { return Point.Round(pt); }
        public static System.Drawing.Rectangle ConvertRectangle(RectangleF rect) { return System.Drawing.Rectangle.Round(rect); }
        public static Size ConvertSize(SizeF size) { return Size.Round(size); }

        /// <summary>The angle brought into [0, 360).</summary>
        public static float ConvertToFullCircle(float angle) { angle %= 360; return angle < 0 ? angle + 360 : angle; }

        /// <summary>The smallest rectangle holding all the points.</summary>
        public static RectangleF CreateRect(PointF[] pts)
        {
            if (pts == null || pts.Length == 0) return RectangleF.Empty;
            float minX = pts[0].X, minY = pts[0].Y, maxX = minX, maxY = minY;
            foreach (PointF pt in pts) { minX = Math.Min(minX, pt.X); minY = Math.Min(minY, pt.Y); maxX = Math.Max(maxX, pt.X); maxY = Math.Max(maxY, pt.Y); }
            return RectangleF.FromLTRB(minX, minY, maxX, maxY);
        }

        public static Region[] CreateRegionFromGraphicsPath(GraphicsPath path) { return new[] { new Region(path) }; }

        /// <summary>Whether the points are equal when rounded to the given number of decimals.</summary>
        public static bool EqualPoints(PointF a, PointF b, int decimals)
        {
            return Math.Round(a.X, decimals) == Math.Round(b.X, decimals) && Math.Round(a.Y, decimals) == Math.Round(b.Y, decimals);
        }

        public static double PointDistance(PointF a, PointF b) { double dx = b.X - a.X, dy = b.Y - a.Y; return Math.Sqrt(dx * dx + dy * dy); }

        public static void RotatePointAt(float angle, PointF center, ref PointF pt)
        {
            using (Matrix mtx = new Matrix())
            {
                mtx.RotateAt(angle, center);
                pt = AppendMatrix(pt, mtx);
            }
        }
    }

    public static class PathFactory
    {
        public static GraphicsPath CreateRoundRectangle(PointF location, SizeF size, float radius)
        {
            GraphicsPath path = new GraphicsPath();
            float d = Math.Min(radius * 2, Math.Min(size.Width, size.Height));
            if (d <= 0) { path.AddRectangle(new RectangleF(location, size)); return path; }
            RectangleF r = new RectangleF(location, size);
            path.AddArc(r.Left, r.Top, d, d, 180, 90);
            path.AddArc(r.Right - d, r.Top, d, d, 270, 90);
            path.AddArc(r.Right - d, r.Bottom - d, d, d, 0, 90);
            path.AddArc(r.Left, r.Bottom - d, d, d, 90, 90);
            path.CloseFigure();
            return path;
        }
    }

    public static class RenderingHelper
    {
        public static RectangleF GetBoundingRectangle(Node node, MeasureUnits units, bool bCorrectBounds) { return node.GetBoundingRectangle(units, bCorrectBounds); }
    }

    public static class UITool
    {
        /// <summary>The sizing cursor of a selection handle.</summary>
        public static Cursor GetCursor(BoxPosition position, Node node)
        {
            switch (position)
            {
                case BoxPosition.TopLeft: case BoxPosition.UpperLeft: case BoxPosition.BottomRight: case BoxPosition.LowerRight: return Cursors.SizeNWSE;
                case BoxPosition.TopRight: case BoxPosition.UpperRight: case BoxPosition.BottomLeft: case BoxPosition.LowerLeft: return Cursors.SizeNESW;
                case BoxPosition.Top: case BoxPosition.Bottom: return Cursors.SizeNS;
                case BoxPosition.Left: case BoxPosition.Right: case BoxPosition.MiddleLeft: case BoxPosition.MiddleRight: return Cursors.SizeWE;
                default: return Cursors.Default;
            }
        }
    }

    public static class HandlesHitTesting
    {
        /// <summary>The trailing number of a node name.</summary>
        public static readonly Regex NameIndex = new Regex(@"\d+$");

        /// <summary>The view magnification (1 = 100 %) that handle sizes are divided by.</summary>
        public static float ScaleFactor = 1f;

        private const float HandleSize = 7f;

        private static Node ParentNode(Node node) { return node.Parent as Node; }

        public static Matrix GetParentsTransformations(Node node) { return node.GetParentTransformation(false); }

        public static Matrix GetParentsTransformations(Node node, bool bIncludeSelf) { return node.GetParentTransformation(bIncludeSelf); }

        public static bool GetParentsFlipX(Node node) { bool flip = false; for (Node cur = ParentNode(node); cur != null; cur = ParentNode(cur)) flip ^= cur.FlipX; return flip; }

        public static bool GetParentsFlipY(Node node) { bool flip = false; for (Node cur = ParentNode(node); cur != null; cur = ParentNode(cur)) flip ^= cur.FlipY; return flip; }

        public static float GetParentsRotation(Node node) { float angle = 0; for (Node cur = ParentNode(node); cur != null; cur = ParentNode(cur)) angle += cur.RotationAngle; return Geometry.ConvertToFullCircle(angle); }

        public static void AppendParentsFlipTransformations(Matrix mtx, Node node)
        {
            for (Node cur = ParentNode(node); cur != null; cur = ParentNode(cur)) cur.AppendFlipTransforms(mtx, cur.PinPoint, cur.FlipX, cur.FlipY);
        }

        /// <summary>Nodes here are not scaled, so this adds no transform.</summary>
        public static void AppendScaleTransforms(Node node, Matrix mtx, bool bIncludeParents) { }

        /// <summary>Whether every child of the group may change both its width and its height.</summary>
        public static bool CanResizeChildren(ICompositeNode composite)
        {
            for (int i = 0; i < composite.ChildCount; i++)
            {
                EditStyle style = composite.GetChild(i).EditStyle;
                if (!style.AllowChangeWidth || !style.AllowChangeHeight) return false;
            }
            return true;
        }

        /// <summary>Moves the node's pin point from its parent's coordinates into the model's.</summary>
        public static void ConvertToModelCoordinates(Node node, Node parent) { node.PinPoint = parent.ConvertToModelCoordinates(node.PinPoint); }

        /// <summary>Moves the node's pin point from the model's coordinates into the parent's.</summary>
        public static void ConvertToParentCoordinates(Node node, Node parent) { node.PinPoint = parent.ConvertToNodeCoordinates(node.PinPoint); }

        /// <summary>The permissions shared by the node and all its parents.</summary>
        public static void GetSumEditStyle(Node node, ref EditStyle editStyle)
        {
            for (Node cur = node; cur != null; cur = ParentNode(cur))
            {
                EditStyle s = cur.EditStyle;
                editStyle.AllowChangeWidth &= s.AllowChangeWidth;
                editStyle.AllowChangeHeight &= s.AllowChangeHeight;
                editStyle.AllowMoveX &= s.AllowMoveX;
                editStyle.AllowMoveY &= s.AllowMoveY;
                editStyle.AllowRotate &= s.AllowRotate;
                editStyle.AllowSelect &= s.AllowSelect;
                editStyle.AllowDelete &= s.AllowDelete;
                editStyle.Enabled &= s.Enabled;
            }
        }

        public static NodeCollection GetNodesContainedBy(NodeCollection nodes, RectangleF rect)
        {
            NodeCollection found = new NodeCollection();
            foreach (Node node in nodes) if (rect.Contains(node.BoundingRectangle)) found.Add(node);
            return found;
        }

        public static NodeCollection GetNodesIntersecting(NodeCollection nodes, RectangleF rect)
        {
            NodeCollection found = new NodeCollection();
            foreach (Node node in nodes) if (rect.IntersectsWith(node.BoundingRectangle)) found.Add(node);
            return found;
        }

        /// <summary>The selected node whose selection-box handle lies at the point, and which handle it is.</summary>
        public static Node GetResizeHandleAtPoint(NodeCollection nodes, PointF pt, ref BoxPosition position)
        {
            float tolerance = HandleSize / 2 / (ScaleFactor > 0 ? ScaleFactor : 1);
            foreach (Node node in nodes)
            {
                RectangleF r = node.BoundingRectangle;
                PointF pin = ParentNode(node) != null ? ParentNode(node).ConvertToModelCoordinates(r.Location) : r.Location;
                r.Location = pin;
                float cx = r.Left + r.Width / 2, cy = r.Top + r.Height / 2;
                var handles = new[]
                {
                    new { P = new PointF(r.Left, r.Top), B = BoxPosition.TopLeft }, new { P = new PointF(cx, r.Top), B = BoxPosition.Top },
                    new { P = new PointF(r.Right, r.Top), B = BoxPosition.TopRight }, new { P = new PointF(r.Right, cy), B = BoxPosition.Right },
                    new { P = new PointF(r.Right, r.Bottom), B = BoxPosition.BottomRight }, new { P = new PointF(cx, r.Bottom), B = BoxPosition.Bottom },
                    new { P = new PointF(r.Left, r.Bottom), B = BoxPosition.BottomLeft }, new { P = new PointF(r.Left, cy), B = BoxPosition.Left },
                };
                foreach (var handle in handles)
                {
                    if (Math.Abs(handle.P.X - pt.X) <= tolerance && Math.Abs(handle.P.Y - pt.Y) <= tolerance)
                    {
                        position = handle.B;
                        return node;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// A new name for a node whose name is empty or already used in the table: the name without its
        /// trailing number, followed by the lowest number that makes it unique. False when the name is kept.
        /// </summary>
        public static bool GenerateUniqueNodeName(Hashtable nameTable, Node node, out string name, Regex regex)
        {
            name = node.Name;
            if (!string.IsNullOrEmpty(name) && (!nameTable.ContainsKey(name) || nameTable[name] == node)) return false;
            string stem = string.IsNullOrEmpty(name) ? node.GetType().Name : regex.Replace(name, string.Empty);
            int index = 1;
            while (nameTable.ContainsKey(stem + index)) index++;
            name = stem + index;
            return true;
        }

        public static void RegisterNode(Hashtable nameTable, Node node, Regex regex) { if (!string.IsNullOrEmpty(node.Name)) nameTable[node.Name] = node; }

        public static void UnregisterNode(Hashtable nameTable, Node node, Regex regex) { if (!string.IsNullOrEmpty(node.Name) && nameTable[node.Name] == node) nameTable.Remove(node.Name); }
    }
}
