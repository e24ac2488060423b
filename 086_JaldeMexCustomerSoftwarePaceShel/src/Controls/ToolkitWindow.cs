namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls
{
    using System;


    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Properties;


    /// <summary>
    /// Class decribing TollketWindow (an easier to use general window).
    /// </summary>
    [TemplatePart(Name = HeaderPartName, Type = typeof(Panel))]
    public class ToolkitWindow : Window
    {
        /// <summary>
        /// Name of the part to search in the Window skin.
        /// </summary>
        private const string HeaderPartName = "PART_WindowHeader";

        /// <summary>
        /// Command to close the Window.
        /// </summary>
        public static RoutedCommand Close;
        /// <summary>
        /// Initializes static members of the <see cref="ToolkitWindow"/> class.
        /// </summary>
        static ToolkitWindow()
        {
            Close = new RoutedCommand("Close", typeof(ToolkitWindow));
            // Without this, the window would not pick up a style keyed to this type, and that
            // style must supply the header part.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(ToolkitWindow), new FrameworkPropertyMetadata(typeof(ToolkitWindow)));
            // This class-level binding lets the Close command, raised from any element inside any
            // ToolkitWindow or subclass, close that window.
            CommandManager.RegisterClassCommandBinding(typeof(ToolkitWindow), new CommandBinding(Close, new ExecutedRoutedEventHandler(CloseExecute)));
        }

        /// <summary>
        /// The close execution method.
        /// </summary>
        /// <param name="sender">The object.</param>
        /// <param name="e">The event arguments.</param>
        private static void CloseExecute(object sender, ExecutedRoutedEventArgs e)
        {
            ((Window)sender).Close();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ToolkitWindow"/> class.
        /// </summary>
        public ToolkitWindow()
        {
            // WPF accepts transparency only together with WindowStyle.None, so these two settings
            // must change together and stay set before the window is shown.
            this.AllowsTransparency = true;
            this.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            this.WindowStyle = WindowStyle.None;
            this.ShowInTaskbar = false;
        }

        /// <summary>
        /// Apply the ControlTemplate on the Window.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // A header of any type other than Panel also ends up null here and fails the same way.
            Panel headerPart = this.Template.FindName(HeaderPartName, this) as Panel;
            if (headerPart == null)
            {
                throw new InvalidOperationException(
                    string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        ExceptionResource.OnApplyTemplateExceptionPartNotFound,
                        HeaderPartName));
            }

            headerPart.MouseMove += (s, e) =>
            {
                // DragMove throws unless the left mouse button is down, so moves without a pressed
                // button must not reach it.
                if (e.LeftButton == MouseButtonState.Pressed)
                {
                    this.DragMove();
                }
            };
        }
    }
}
