using System;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Tools.Interop;
using SEProductSheetResource = JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet
{
    /// <summary>
    /// Interaction logic for ProductSheetWindow.xaml
    /// </summary>
    public sealed partial class ProductSheetWindow
    {
        /// <summary>
        /// The product sheet window's viewmodel
        /// </summary>
        IProductSheetViewModel viewModel;

        public ProductSheetWindow()
            : base()
        {
            this.InitializeComponent();
            // The window handle exists only after SourceInitialized, so the message hook cannot be
            // installed in the constructor.
            this.SourceInitialized += this.ProductSheetWindow_SourceInitialized;

            // The icon comes from an embedded resource whose full name must match the manifest
            // name, or the stream is null.
            this.Icon = BitmapFrame.Create(Assembly.GetAssembly(typeof(ProductSheetWindow)).GetManifestResourceStream("JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ProductSheetControl.icon.16x16.bmp"));
            this.SizeChanged += new SizeChangedEventHandler(this.OnSizeChanged);
            this.StateChanged += this.ShellWindow_StateChanged;
            this.DataContextChanged += this.ProductSheetWindow_DataContextChanged;
            this.CommandBindings.Add(new CommandBinding(ApplicationCommands.Close, Close));
        }

        private void ProductSheetWindow_SourceInitialized(object sender, EventArgs e)
        {
            var handle = new WindowInteropHelper(this).Handle;
            HwndSource.FromHwnd(handle).AddHook(WindowProc);
        }

        /// <summary>
        /// Handles the window message 0x0024 natively and marks it handled; every other message
        /// passes on to WPF.
        /// </summary>
        private static IntPtr WindowProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            switch (msg)
            {
                case 0x0024:
                    NativeMethods.WmGetMinMaxInfo(hwnd, lParam);
                    handled = true;
                    break;
            }
            return IntPtr.Zero;
        }

        private void ShellWindow_StateChanged(object sender, EventArgs e)
        {
            // A maximized window cannot be resized; restoring it re-enables resizing.
            if (this.WindowState == System.Windows.WindowState.Maximized)
            {
                this.ResizeMode = System.Windows.ResizeMode.NoResize;
            }
            else
            {
                this.ResizeMode = System.Windows.ResizeMode.CanResize;
            }
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Snaps the window back to its minimum size if a resize went below it.
            if (e.HeightChanged && this.ActualHeight < this.MinHeight)
            {
                this.Height = this.MinHeight;
            }
            if (e.WidthChanged && this.ActualWidth < this.MinWidth)
            {
                this.Width = this.MinWidth;
            }
        }

        private void ProductSheetWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // The title follows the view model; a non-matching DataContext leaves the previous
            // title unchanged.
            this.viewModel = this.DataContext as IProductSheetViewModel;
            if (this.viewModel != null)
            {
                this.Title = string.Format(System.Globalization.CultureInfo.CurrentUICulture, SEProductSheetResource.titleProductSheetWindow,
                                           this.viewModel.Name);
            }
        }

        void Close(object sender, ExecutedRoutedEventArgs e)
        {
            Close();
        }
    }
}
