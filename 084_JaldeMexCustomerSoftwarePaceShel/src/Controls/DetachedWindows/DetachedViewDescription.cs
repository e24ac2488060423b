using System.Windows;
using JaldeMex.CustomerSoftware.Pace.Shell.Model;

namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls.DetachedWindows
{
    /// <summary>
    /// Class that describes a view position (for serialization purpose).
    /// </summary>
    public class DetachedViewDescription
    {
        /// <summary>
        /// View
        /// </summary>
        public IUserView View
        {
            get; set;
        }

        /// <summary>
        /// Vertical position in pixels.
        /// </summary>
        public double Top
        {
            get; set;
        }

        /// <summary>
        /// Horizontal position in pixels.
        /// </summary>
        public double Left
        {
            get; set;
        }

        /// <summary>
        /// Width in pixels.
        /// </summary>
        public double Width
        {
            get; set;
        }

        /// <summary>
        /// Height in pixels.
        /// </summary>
        public double Height
        {
            get; set;
        }

        /// <summary>
        /// Window state
        /// </summary>
        public WindowState State
        {
            get; set;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="view">Associated <see cref="IUserView"/></param>
        /// <param name="viewWindow">Associated <see cref="Window"/> (contains layout information).</param>
        public DetachedViewDescription(IUserView view, Window viewWindow)
        {
            // Takes a snapshot when constructed; later moves or resizes of the window do not
            // update it. viewWindow must not be null.
            this.View = view;
            this.Top = viewWindow.Top;
            this.Left = viewWindow.Left;
            this.Width = viewWindow.Width;
            this.Height = viewWindow.Height;
            // The window state is kept apart from the position and size, which are copied as the
            // window reports them.
            this.State = viewWindow.WindowState;
        }
    }
}
