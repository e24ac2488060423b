using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// Shades the element it adorns while a modal dialog is open over it.
    /// </summary>
    public class DialogAdorner : Adorner
    {
        private static readonly Brush Shade = CreateShade();

        public DialogAdorner(UIElement adornedElement)
            : base(adornedElement)
        {
            this.IsHitTestVisible = false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            drawingContext.DrawRectangle(Shade, null, new Rect(this.AdornedElement.RenderSize));
        }

        private static Brush CreateShade()
        {
            var brush = new SolidColorBrush(Color.FromArgb(0x80, 0, 0, 0));
            brush.Freeze();
            return brush;
        }
    }
}
