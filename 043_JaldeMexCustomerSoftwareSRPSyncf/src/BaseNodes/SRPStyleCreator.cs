using System.Drawing;
using Syncfusion.Windows.Forms.Diagram;

namespace JaldeMex.CustomerSoftware.SRP.SyncfusionDiagram.BaseNodes
{
    /// <summary>
    /// Copies line and fill styles onto nodes and ports, and holds the shared styles, pens and
    /// brushes of the annotation backgrounds (white, with a light grey border).
    /// </summary>
    public static class SRPStyleCreator
    {
        public static readonly LineStyle AnnotationBackgroundLineStyle = new LineStyle { LineColor = SRPAnnotationColors.annotationBackgroundBorderColor, LineWidth = 1 };
        public static readonly FillStyle AnnotationBackgroundFillStyle = new FillStyle { Color = SRPAnnotationColors.designBackGroundColor, Type = FillStyleType.Solid };
        public static readonly LineStyle TextLineAnnotationBackgroundLineStyle = new LineStyle { LineColor = SRPAnnotationColors.annotationBackgroundBorderColor, LineWidth = 1 };
        public static readonly FillStyle TextLineAnnotationBackgroundFillStyle = new FillStyle { Color = SRPAnnotationColors.designBackGroundColor, Type = FillStyleType.Solid };

        public static readonly Pen SrpAnnotationBackgroundBorderPen = AnnotationBackgroundLineStyle.CreatePen();
        public static readonly Brush SrpAnnotationBackGroundBrush = new SolidBrush(AnnotationBackgroundFillStyle.Color);
        public static readonly Pen SrpTextLineAnnotationBackgroundBorderPen = TextLineAnnotationBackgroundLineStyle.CreatePen();
        public static readonly Brush SrpTextLineAnnotationBackGroundBrush = new SolidBrush(TextLineAnnotationBackgroundFillStyle.Color);

        public static void SetLineStyle(Node node, LineStyle lineStyle)
        {
            copy(lineStyle, node.LineStyle);
        }

        public static void SetLineStyle(ConnectionPoint port, LineStyle lineStyle)
        {
            copy(lineStyle, port.LineStyle);
        }

        public static void SetFillStyle(Node node, FillStyle fillStyle)
        {
            copy(fillStyle, node.FillStyle);
        }

        public static void SetFillStyle(ConnectionPoint port, FillStyle fillStyle)
        {
            copy(fillStyle, port.FillStyle);
        }

        private static void copy(LineStyle source, LineStyle target)
        {
            target.LineColor = source.LineColor;
            target.LineWidth = source.LineWidth;
            target.LineJoin = source.LineJoin;
            target.DashStyle = source.DashStyle;
        }

        private static void copy(FillStyle source, FillStyle target)
        {
            target.Color = source.Color;
            target.ForeColor = source.ForeColor;
            target.Type = source.Type;
            target.HatchBrushStyle = source.HatchBrushStyle;
            target.ColorAlphaFactor = source.ColorAlphaFactor;
        }
    }
}
