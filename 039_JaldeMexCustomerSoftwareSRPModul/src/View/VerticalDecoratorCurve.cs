using System.Windows.Media;
using System.Windows.Shapes;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Filled vertical marker at a fixed abscissa, drawn as a stretched path.
    /// </summary>
    public class VerticalDecoratorCurve : DecoratorCurve
    {
        private readonly double verticalAbsciss;

        public Path Path
        {
            get { return Shape as Path; }
            set { Shape = value; }
        }

        /// <summary>
        /// Fixed at construction.
        /// </summary>
        public double VerticalAbsciss { get { return verticalAbsciss; } }

        public VerticalDecoratorCurve(double verticalAbsciss, Color strokeColor, string name):base(name)
        {
            Shape = new Path();
            this.verticalAbsciss = verticalAbsciss;

            // Stroke and fill share one colour so the marker reads as solid.
            Path.Stretch = Stretch.Fill;
            Path.StrokeLineJoin = PenLineJoin.Round;
            Path.Stroke = new SolidColorBrush(strokeColor);
            Path.Fill = new SolidColorBrush(strokeColor);
            Path.Fill.Opacity = 1;
            // Thickness is set before being copied to the stroke; changing it later does not
            // update the path.
            Thickness = 2;
            Path.StrokeThickness = Thickness;
        }
    }
}
