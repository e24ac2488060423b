using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;

namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleProtectionCurve.View.Controls
{
    public partial class SE_WPF_ModuleProtectionCurveUserControl : UserControl
    {
        public SE_WPF_ModuleProtectionCurveUserControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The wheel is always marked handled so the ScrollViewer never scrolls; the canvas decides
        /// what the wheel does.
        /// </summary>
        private void ScrollViewer_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer scrollViewer = sender as ScrollViewer;
            if( scrollViewer != null )
            {
                ProtectionCurveCanvas protectionCurveCanvas = scrollViewer.Content as ProtectionCurveCanvas;
                e.Handled = true;
                if( protectionCurveCanvas != null )
                {
                    protectionCurveCanvas.SetByParentMouseWheel( e );
                }
            }
        }

        /// <summary>
        /// Returns the canvas rendering as a PNG stream for export.
        /// </summary>
        public MemoryStream ToProtectionCurveImageAsPngStream()
        {
            return ProtectionCurveCanvasInstance.ExportToPng();
        }
    }
}
