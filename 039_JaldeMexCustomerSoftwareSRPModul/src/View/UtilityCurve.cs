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
    public class UtilityCurve : ProtectionElement
    {
        private Path strokePath;

        /// <summary>
        /// Builds the stroke for one curve. The curve keeps its own copy of the points, and the
        /// path starts without geometry.
        /// </summary>
        public UtilityCurve(IEnumerable<Point> curvePoints, Color strokeColor, string name, string parameterName)
            : base(name)
        {
            // A new list is made, so later changes to the caller's sequence do not alter this
            // curve. A null sequence throws here.
            CurvePoints = new List<Point>(curvePoints);

            strokePath = new Path();

            strokePath.Stroke = new SolidColorBrush(strokeColor);
            // Thickness is read only once, in the next line. Setting Thickness later does not
            // change StrokeThickness on the path.
            Thickness = 2;
            strokePath.StrokeThickness = Thickness;
            // Round joins keep sharp corners between curve segments from showing spikes at this
            // stroke width.
            strokePath.StrokeLineJoin = PenLineJoin.Round;
            ParameterName = parameterName;
        }

        /// <summary>
        /// Empty here. Subclasses override it to release what they added.
        /// </summary>
        public virtual void Clear()
        {

        }

        /// <summary>
        /// Derived classes may replace the whole list. Others can still edit the list's contents
        /// through the getter.
        /// </summary>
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
