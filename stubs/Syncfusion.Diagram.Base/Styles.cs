// Stand-in for Syncfusion's Windows Forms diagram styles (Syncfusion.Diagram.Base, paid, not served): line,
// fill, edit, font and rendering styles of a node as plain property holders, called members only. The
// pens, brushes and fonts they create are plain System.Drawing objects.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace Syncfusion.Windows.Forms.Diagram
{
    public enum FillStyleType { Solid, Hatch, LinearGradient, PathGradient, Texture }

    public enum PathGradientBrushStyle { Rectangle, Ellipse, HorizontalCenter, VerticalCenter }

    public enum HandleEditMode { None, Resize, Vertex, Rotate }

    [Serializable]
    public class LineStyle : ICloneable
    {
        public LineStyle() { LineColor = Color.Black; LineWidth = 1; LineJoin = LineJoin.Miter; DashStyle = DashStyle.Solid; }
        public Color LineColor { get; set; }
        public float LineWidth { get; set; }
        public LineJoin LineJoin { get; set; }
        public DashStyle DashStyle { get; set; }
        public Pen CreatePen() { return new Pen(LineColor, LineWidth) { LineJoin = LineJoin, DashStyle = DashStyle }; }
        public object Clone() { return MemberwiseClone(); }
    }

    [Serializable]
    public class FillStyle : ICloneable
    {
        public FillStyle() { Color = Color.White; ForeColor = Color.Black; ColorAlphaFactor = 255; }
        public Color Color { get; set; }
        public Color ForeColor { get; set; }
        public FillStyleType Type { get; set; }
        public HatchStyle HatchBrushStyle { get; set; }
        public PathGradientBrushStyle PathBrushStyle { get; set; }
        /// <summary>The alpha (0 to 255) that the fill colour is drawn with.</summary>
        public int ColorAlphaFactor { get; set; }
        public Brush CreateBrush(Graphics gfx, RectangleF bounds)
        {
            Color color = Color.FromArgb(Math.Min(Color.A, ColorAlphaFactor), Color);
            if (Type == FillStyleType.Hatch) return new HatchBrush(HatchBrushStyle, ForeColor, color);
            return new SolidBrush(color);
        }
        public object Clone() { return MemberwiseClone(); }
    }

    [Serializable]
    public class EditStyle : ICloneable
    {
        public EditStyle()
        {
            AllowSelect = true; Enabled = true; AllowDelete = true; AllowMoveX = true; AllowMoveY = true;
            AllowRotate = true; AllowChangeWidth = true; AllowChangeHeight = true; DefaultHandleEditMode = HandleEditMode.Resize;
        }
        public bool AllowSelect { get; set; }
        public bool Enabled { get; set; }
        public bool AllowDelete { get; set; }
        public bool AllowMoveX { get; set; }
        public bool AllowMoveY { get; set; }
        public bool AllowRotate { get; set; }
        public bool AllowChangeWidth { get; set; }
        public bool AllowChangeHeight { get; set; }
        public bool AspectRatio { get; set; }
        public bool HidePinPoint { get; set; }
        public bool HideRotationHandle { get; set; }
        public HandleEditMode DefaultHandleEditMode { get; set; }
        public static bool CanSelect(Node node) { return node.EditStyle.Enabled && node.EditStyle.AllowSelect; }
        public static bool CanDelete(Node node) { return node.EditStyle.Enabled && node.EditStyle.AllowDelete; }
        public object Clone() { return MemberwiseClone(); }
    }

    /// <summary>A font description in diagram units.</summary>
    [Serializable]
    public class FontStyle
    {
        public FontStyle() { Family = "Arial"; Size = 8; Unit = MeasureUnits.Point; MeasureUnit = MeasureUnits.Point; }
        public string Family { get; set; }
        public float Size { get; set; }
        public MeasureUnits Unit { get; set; }
        public MeasureUnits MeasureUnit { get; set; }
        public Font CreateFont() { return new Font(Family, Size, GraphicsUnit.Point); }
    }

    [Serializable]
    public class RenderingStyle
    {
        public SmoothingMode SmoothingMode { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }
        public void ApplySettings(Graphics gfx) { gfx.SmoothingMode = SmoothingMode; gfx.TextRenderingHint = TextRenderingHint; }
    }

    [Serializable]
    public class ShadowStyle
    {
        public Color Color { get; set; }
        public Color ForeColor { get; set; }
    }

    [Serializable]
    public class PageBorderStyle
    {
        public PageBorderStyle() { ShowBorder = true; }
        public bool ShowBorder { get; set; }
        public Color Color { get; set; }
        public Pen CreatePen() { return new Pen(Color); }
    }

    /// <summary>
    /// Conversion between measure units. Pixels follow the current DPI (96 by default), which printing
    /// sets to the printer's and restores from the saved previous values.
    /// </summary>
    public static class MeasureUnitsConverter
    {
        public static float DpiX = 96;
        public static float DpiY = 96;
        public static float s_fPrevDpiX = 96;
        public static float s_fPrevDpiY = 96;

        private static float PerInch(MeasureUnits units)
        {
            switch (units)
            {
                case MeasureUnits.Inch: return 1;
                case MeasureUnits.Point: return 72;
                case MeasureUnits.Millimeter: return 25.4f;
                case MeasureUnits.Centimeter: return 2.54f;
                case MeasureUnits.Document: return 300;
                default: return DpiX;
            }
        }
        public static float FromPixelX(float value, MeasureUnits to) { return Convert(value, MeasureUnits.Pixel, to); }
        public static SizeF FromPixels(SizeF size, MeasureUnits to) { float f = Convert(1, MeasureUnits.Pixel, to); return new SizeF(size.Width * f, size.Height * f); }
        public static float Convert(float value, MeasureUnits from, MeasureUnits to) { return value * PerInch(to) / PerInch(from); }
        public static float ToPixelX(float value, MeasureUnits from) { return Convert(value, from, MeasureUnits.Pixel); }
        public static SizeF ToPixels(SizeF size, MeasureUnits from) { float f = Convert(1, from, MeasureUnits.Pixel); return new SizeF(size.Width * f, size.Height * f); }
        public static RectangleF ToPixels(RectangleF rect, MeasureUnits from)
        {
            float f = Convert(1, from, MeasureUnits.Pixel);
            return new RectangleF(rect.X * f, rect.Y * f, rect.Width * f, rect.Height * f);
        }
    }
}
