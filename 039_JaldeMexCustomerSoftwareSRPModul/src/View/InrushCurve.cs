using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Collections.Generic;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Represents the inherited class of ProtectionElement
    /// </summary>
    public class InrushCurve : ProtectionElement
    {
        private Path strokePath;

        /// <summary>
        /// Same setup as UtilityCurve: a copied point list, a solid brush of strokeColor, width 2
        /// and round joins.
        /// </summary>
        public InrushCurve(IEnumerable<Point> curvePoints, Color strokeColor, string name, string parameterName)
            : base(name)
        {
            CurvePoints = new List<Point>(curvePoints);

            strokePath = new Path();

            strokePath.Stroke = new SolidColorBrush(strokeColor);
            // StrokeThickness takes this value only once, in the next line.
            Thickness = 2;
            strokePath.StrokeThickness = Thickness;
            strokePath.StrokeLineJoin = PenLineJoin.Round;
            ParameterName = parameterName;
        }

        public virtual void Clear()
        {

        }

        public List<Point> CurvePoints
        {
            get;
            protected set;
        }
        public Path StrokePath
        {
            get
            {
                return strokePath;
            }
            set
            {
                strokePath = value;
            }
        }

        public double Thickness
        {
            get; set;
        }
        public string ParameterName
        {
            get;
            private set;
        }
    }
}
