// Stand-in for the netDxf library: vectors, colours, layers, text styles and the file version, the
// members that 037 ExportDxf calls.
namespace netDxf
{
    /// <summary>A point of the drawing plane.</summary>
    public struct Vector2f
    {
        public Vector2f(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }

        public float Y { get; set; }
    }

    /// <summary>A point of the drawing space.</summary>
    public struct Vector3f
    {
        public static readonly Vector3f Zero = new Vector3f(0f, 0f, 0f);

        public Vector3f(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public float X { get; set; }

        public float Y { get; set; }

        public float Z { get; set; }
    }

    /// <summary>An AutoCAD colour index (group code 62).</summary>
    public class AciColor
    {
        public static readonly AciColor ByBlock = new AciColor(0);
        public static readonly AciColor Blue = new AciColor(5);
        public static readonly AciColor Default = new AciColor(7);
        public static readonly AciColor LightGrey = new AciColor(9);

        public AciColor(short index)
        {
            Index = index;
        }

        public short Index { get; private set; }
    }
}

namespace netDxf.Header
{
    /// <summary>The DXF version written in the header ($ACADVER).</summary>
    public enum DxfVersion
    {
        AutoCad2007
    }
}

namespace netDxf.Tables
{
    /// <summary>A layer of the drawing.</summary>
    public class Layer
    {
        public static readonly Layer Default = new Layer("0");

        public Layer(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>A text style of the drawing.</summary>
    public class TextStyle
    {
        public static readonly TextStyle Default = new TextStyle("Standard");

        public TextStyle(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }
}
