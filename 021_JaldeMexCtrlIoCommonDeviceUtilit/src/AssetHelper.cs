using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;

namespace JaldeMex.CtrlIo.CommonDeviceUtilities
{
    /// <summary></summary>
	public static class AssetHelper
    {
        /// <summary></summary>
        /// <param name="image"></param>
        /// <param name="format"></param>
        /// <returns></returns>
        public static Image ConvertImage(Image image, ImageFormat format)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }

            // If the given image is already in given format, return the image itself.
            if (image.RawFormat.Equals(format))
            {
                // The same instance comes back, so disposing the result also disposes the caller's
                // image.
                return image;
            }

            // IMPORTANT: Refer to the remark in the "Bitmap" constructor's documentation http://msdn.microsoft.com/en-us/library/2f8stft8.aspx
            // The stream is left open because the Bitmap reads from it for its whole lifetime.
            MemoryStream ms = new MemoryStream();
            image.Save(ms, format);
            // Rewinds after Save so the Bitmap reads the encoded data from the start.
            ms.Seek(0, SeekOrigin.Begin);

            // Create a new bitmap based on a stream.
            return new Bitmap(ms, false);
        }

        /// <summary></summary>
        /// <param name="image"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <returns></returns>
        public static Image ResizeImage(Image image, int? width, int? height)
        {
            if (image == null)
            {
                throw new ArgumentNullException("image");
            }
            // A null dimension compares false here, so only supplied values are range checked.
            if (width < 1)
            {
                throw new ArgumentOutOfRangeException("width");
            }
            if (height < 1)
            {
                throw new ArgumentOutOfRangeException("height");
            }

            // Compute image ratio.
            double ratio = (double)image.Width / (double)image.Height;

            // Compute missing dimension values if needed.
            if (width.HasValue && !height.HasValue)
            {
                // The result is truncated toward zero, but kept at least 1: a 200x100 image has
                // ratio 2, so width 50 gives height 25. When both sizes are given, they are used as
                // is and the aspect ratio may change.
                height = Math.Max(1, (int)(width.Value / ratio));
            }
            else if (height.HasValue && !width.HasValue)
            {
                width = Math.Max(1, (int)(height.Value * ratio));
            }
            else if (!width.HasValue && !height.HasValue)
            {
                throw new ArgumentException("width and height cannot be both null.");
            }

            // Produce target rectangle.
            Rectangle destRect = new Rectangle(0, 0, width.Value, height.Value);

            // Create bitmap that will contain the new scaled image.
            Bitmap destImage = new Bitmap(width.Value, height.Value);

            // Set resolution.
            destImage.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            // Edit the imge...
            using (Graphics graphics = Graphics.FromImage(destImage))
            {
                // Set graphics attributes.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                // Wrap contents of bound/shapes of the image.
                using (ImageAttributes imageAttributes = new ImageAttributes())
                {
                    // Mirrors pixels beyond the source edges so that interpolation near the
                    // borders samples image content rather than the background.
                    imageAttributes.SetWrapMode(WrapMode.TileFlipXY);

                    // Draw image.
                    graphics.DrawImage(image, destRect, 0, 0, image.Width, image.Height, GraphicsUnit.Pixel, imageAttributes);
                }
            }

            // The caller owns the new bitmap and must dispose it.
            return destImage;
        }
    }
}
