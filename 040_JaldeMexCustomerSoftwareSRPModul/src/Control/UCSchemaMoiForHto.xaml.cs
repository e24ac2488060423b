/*
 * Renders a copy of this control off screen into a 200 by 200 pixel bitmap at 150 dpi, and can
 * encode that bitmap as a PNG into a stream.
 */
using JaldeMex.CustomerSoftware.SRP.Modules.Schema.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Control
{
    /// <summary>
    /// UCSchemaMoiForHto
    /// </summary>
    public partial class UCSchemaMoiForHto : UserControl
    {
        /// <summary>
        /// UCSchemaMoiForHto
        /// </summary>
        public UCSchemaMoiForHto()
        {
            this.InitializeComponent();
        }

        public RenderTargetBitmap ExportToBitmap()
        {
            // A new instance that shares this control's resources and data context is rendered, so
            // the control on screen keeps its own parent.
            var contentToSave = new UCSchemaMoiForHto();
            contentToSave.Resources = this.Resources;
            contentToSave.DataContext = this.DataContext;

            var viewbox = new Viewbox();
            viewbox.Child = contentToSave;

            // Measure and arrange the control to update its size and layout
            viewbox.Measure(new System.Windows.Size(200 * 96.0 / 150, 200 * 96.0 / 150));
            // 200 pixels at 150 dpi are 200 × 96 / 150 = 128 device-independent units, so laying
            // out at that size makes the Viewbox fill the bitmap exactly.
            viewbox.Arrange(new Rect(0, 0, 200 * 96.0 / 150, 200 * 96.0 / 150));
            viewbox.Dispatcher.Invoke(() => viewbox.UpdateLayout());

            // Create a RenderTargetBitmap from the Viewbox
            var bitmap = new RenderTargetBitmap(200, 200, 150, 150, PixelFormats.Pbgra32);
            bitmap.Render(viewbox);
            // Once the render is done, the temporary copy is detached from the shared resources
            // and data context.
            contentToSave.Resources = null;
            contentToSave.DataContext = null;
            return bitmap;
        }

        public static void SaveAsPng(UCSchemaMoiForHto uCSchemaMoiForHto, Stream outputStream)
        {
            PngBitmapEncoder pngEncoder = new PngBitmapEncoder();
            // Each call renders anew, then writes a single-frame PNG to the stream.
            pngEncoder.Frames.Add(BitmapFrame.Create(uCSchemaMoiForHto.ExportToBitmap()));
            pngEncoder.Save(outputStream);
        }
    }
}
