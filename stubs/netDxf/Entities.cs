// Stand-in for the netDxf library: the entities that 037 ExportDxf draws (polyline, spline, text,
// ellipse, block insert); each writes its own DXF group codes.
namespace netDxf.Entities
{
    using System;
    using System.Collections.Generic;
    using netDxf.Blocks;
    using netDxf.Tables;

    /// <summary>An entity of a drawing or of a block.</summary>
    public interface IEntityObject
    {
        AciColor Color { get; set; }

        Layer Layer { get; set; }

        void Write(DxfWriter writer);
    }

    /// <summary>Colour, layer and the common group codes of every entity.</summary>
    public abstract class EntityObject : IEntityObject
    {
        protected EntityObject()
        {
            Color = AciColor.ByBlock;
            Layer = Layer.Default;
        }

        public AciColor Color { get; set; }

        public Layer Layer { get; set; }

        public void Write(DxfWriter writer)
        {
            writer.Write(0, DxfName);
            writer.Write(8, Layer.Name);
            writer.Write(62, Color.Index);
            WriteData(writer);
        }

        protected abstract string DxfName { get; }

        protected abstract void WriteData(DxfWriter writer);
    }

    /// <summary>A vertex of a polyline.</summary>
    public class PolylineVertex
    {
        public PolylineVertex(Vector2f location)
        {
            Location = location;
        }

        public Vector2f Location { get; set; }
    }

    /// <summary>A polyline of the plane, open or closed (LWPOLYLINE).</summary>
    public class Polyline : EntityObject
    {
        public Polyline(List<PolylineVertex> vertexes, bool isClosed)
        {
            Vertexes = vertexes;
            IsClosed = isClosed;
        }

        public List<PolylineVertex> Vertexes { get; private set; }

        public bool IsClosed { get; set; }

        protected override string DxfName
        {
            get { return "LWPOLYLINE"; }
        }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Write(90, Vertexes.Count);
            writer.Write(70, IsClosed ? 1 : 0);
            foreach (PolylineVertex vertex in Vertexes)
            {
                writer.Write(10, vertex.Location.X);
                writer.Write(20, vertex.Location.Y);
            }
        }
    }

    /// <summary>A clamped uniform B-spline through its control points (cubic, or lower when there are
    /// fewer than four points).</summary>
    public class Spline : EntityObject
    {
        public Spline(List<Vector3f> controlPoints)
        {
            ControlPoints = controlPoints;
        }

        public List<Vector3f> ControlPoints { get; private set; }

        protected override string DxfName
        {
            get { return "SPLINE"; }
        }

        protected override void WriteData(DxfWriter writer)
        {
            int count = ControlPoints.Count;
            int degree = Math.Max(1, Math.Min(3, count - 1));
            int knotCount = count + degree + 1;
            writer.Write(70, 8);
            writer.Write(71, degree);
            writer.Write(72, knotCount);
            writer.Write(73, count);
            writer.Write(74, 0);
            int spans = count - degree;
            for (int i = 0; i < knotCount; i++)
            {
                // Clamped: the first and last degree + 1 knots repeat the ends.
                float knot = i <= degree ? 0f : i >= count ? 1f : (float)(i - degree) / spans;
                writer.Write(40, knot);
            }
            foreach (Vector3f point in ControlPoints)
            {
                writer.Write(10, point.X);
                writer.Write(20, point.Y);
                writer.Write(30, point.Z);
            }
        }
    }

    /// <summary>A single line of text.</summary>
    public class Text : EntityObject
    {
        public Text(string value, Vector3f basePoint, float height)
            : this(value, basePoint, height, TextStyle.Default)
        {
        }

        public Text(string value, Vector3f basePoint, float height, TextStyle style)
        {
            Value = value;
            BasePoint = basePoint;
            Height = height;
            Style = style;
        }

        public string Value { get; set; }

        public Vector3f BasePoint { get; set; }

        public float Height { get; set; }

        public TextStyle Style { get; set; }

        protected override string DxfName
        {
            get { return "TEXT"; }
        }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Write(10, BasePoint.X);
            writer.Write(20, BasePoint.Y);
            writer.Write(30, BasePoint.Z);
            writer.Write(40, Height);
            writer.Write(1, Value);
            writer.Write(7, Style.Name);
        }
    }

    /// <summary>A full ellipse given by its centre and the lengths of its axes; Rotation (degrees)
    /// turns the major axis.</summary>
    public class Ellipse : EntityObject
    {
        public Ellipse(Vector3f center, float majorAxis, float minorAxis)
        {
            Center = center;
            MajorAxis = majorAxis;
            MinorAxis = minorAxis;
        }

        public Vector3f Center { get; set; }

        public float MajorAxis { get; set; }

        public float MinorAxis { get; set; }

        public float Rotation { get; set; }

        protected override string DxfName
        {
            get { return "ELLIPSE"; }
        }

        protected override void WriteData(DxfWriter writer)
        {
            double angle = Rotation * Math.PI / 180.0;
            writer.Write(10, Center.X);
            writer.Write(20, Center.Y);
            writer.Write(30, Center.Z);
            // The end of the major axis, relative to the centre.
            writer.Write(11, (float)(MajorAxis / 2 * Math.Cos(angle)));
            writer.Write(21, (float)(MajorAxis / 2 * Math.Sin(angle)));
            writer.Write(31, 0f);
            writer.Write(40, MajorAxis == 0 ? 1f : MinorAxis / MajorAxis);
            writer.Write(41, 0f);
            writer.Write(42, (float)(2 * Math.PI));
        }
    }

    /// <summary>A block placed in the drawing.</summary>
    public class Insert : EntityObject
    {
        public Insert(Block block, Vector3f insertionPoint)
        {
            Block = block;
            InsertionPoint = insertionPoint;
        }

        public Block Block { get; private set; }

        public Vector3f InsertionPoint { get; set; }

        protected override string DxfName
        {
            get { return "INSERT"; }
        }

        protected override void WriteData(DxfWriter writer)
        {
            writer.Write(2, Block.Name);
            writer.Write(10, InsertionPoint.X);
            writer.Write(20, InsertionPoint.Y);
            writer.Write(30, InsertionPoint.Z);
        }
    }
}

namespace netDxf.Blocks
{
    using System.Collections.Generic;
    using netDxf.Entities;

    /// <summary>A named group of entities, drawn wherever an Insert places it.</summary>
    public class Block
    {
        public Block(string name)
        {
            Name = name;
            Entities = new List<IEntityObject>();
        }

        public string Name { get; private set; }

        public List<IEntityObject> Entities { get; private set; }
    }
}
