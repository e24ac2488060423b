using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Data;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.GUIToolKit
{

    /// <summary>
    /// Turns a System.Drawing image into a WPF BitmapImage so GDI+ images can be bound to
    /// Image.Source; any other value, including null, yields null.
    /// </summary>
    public class DrawingImageToImageSourceConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {

            BitmapImage BitmapImageValue = null;
            System.Drawing.Image imageValue = value as System.Drawing.Image;
            if (imageValue != null)
            {
                BitmapImageValue = new BitmapImage();
                BitmapImageValue.BeginInit();

                // The image is re-encoded as JPEG first, so any transparency in the source is lost
                // in the result.
                BitmapImageValue.StreamSource = new MemoryStream(ConvertImageToByteArray(imageValue));
                BitmapImageValue.EndInit();
            }
            return BitmapImageValue;
        }

        private static byte[] ConvertImageToByteArray(System.Drawing.Image img)
        {
            MemoryStream resImage = new MemoryStream();
            img.Save(resImage, System.Drawing.Imaging.ImageFormat.Jpeg);
            return resImage.ToArray();
        }

        public object ConvertBack(object value, Type targetType, 
            object parameter, CultureInfo culture)
        {
            // One-way converter: converting back always throws.
            throw new NotSupportedException("The method or operation is not supported.");
        }

        #endregion
    }
}
