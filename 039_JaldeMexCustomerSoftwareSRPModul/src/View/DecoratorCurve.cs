using System.Windows;
using System.Windows.Shapes;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.View
{
    /// <summary>
    /// Base for named overlay shapes drawn over the curves.
    /// </summary>
    public class DecoratorCurve : DependencyObject
    {
        public DecoratorCurve(string name)
        {
            this.name = name;
        }

        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        public Shape Shape { get; set; }

        /// <summary>
        /// Not tied to the shape's stroke; subclasses copy it across themselves.
        /// </summary>
        public double Thickness { get; set; }     
    }
}
