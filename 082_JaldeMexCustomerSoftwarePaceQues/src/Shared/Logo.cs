namespace JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.IO;
    using System.Runtime.Serialization;
    using System.Security.Permissions;

    /// <summary>
    /// The object representing the Logo
    /// </summary>
    /// <remarks>
    /// The changes on this object will not be reflected on the question.
    /// The the question will need to end the edit process or call the 
    /// Validate method for the changes to be reflected on the question.
    /// </remarks>
    [Serializable]
    public sealed class Logo : ISerializable, INotifyPropertyChanged {
        /// <summary>
        /// If true, replaces the Image by the final image created by merging the Original Image with the trademark.
        /// </summary>
        private bool useZallanexTrademark;

        /// <summary>
        /// Indicates if the original image can be used with the trademark.
        /// The original image should respect the image law concerning the size and representation.
        /// </summary>
        private bool canUseZallanexTrademark;

        /// <summary>
        /// The original image
        /// </summary>
        private Image originalImage;

        /// <summary>
        /// The image containing the trademark
        /// </summary>
        private Image trademarkImage;

        /// <summary>
        /// The calculated image
        /// </summary>
        private Uri image;

        /// <summary>
        /// Gets or sets a value indicating if the trademark should be inserted below the loaded image.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if [use trademark]; otherwise, <c>false</c>.
        /// </value>
        public bool UseZallanexTrademark {
            get { return this.useZallanexTrademark; }
            set {
                // Assigning the current value does nothing: there is no re-merge and no event.
                if (this.useZallanexTrademark != value) {
                    this.useZallanexTrademark = value;
                    // The merge runs before this property's event is raised, so listeners get the
                    // Image change first and then UseZallanexTrademark.
                    this.MergeImages();
                    this.OnPropertyChanged(new PropertyChangedEventArgs("UseZallanexTrademark"));
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the original image can be used with the trademark
        /// </summary>
        /// <value>
        /// 	<c>true</c> if the original image can be used with the trademark; otherwise, <c>false</c>.
        /// </value>
        public bool CanUseZallanexTrademark {
            get { return this.canUseZallanexTrademark; }
            set {
                if (this.canUseZallanexTrademark != value) {
                    this.canUseZallanexTrademark = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("CanUseZallanexTrademark"));
                }
            }
        }

        /// <summary>
        /// Gets or sets the image to display
        /// </summary>
        /// <value>The image to display.</value>
        public Image OriginalImage {
            get { return this.originalImage; }
            set {
                if (this.originalImage != value) {
                    this.originalImage = value;
                    // Listeners hear about the new original before Image is recomputed.
                    this.OnPropertyChanged(new PropertyChangedEventArgs("OriginalImage"));
                    // A non-null image is rescaled or merged at once. Null clears Image, so no
                    // stale logo file stays referenced.
                    if (this.OriginalImage != null) {
                        this.MergeImages();
                    }
                    else {
                        this.Image = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the trademark image
        /// </summary>
        /// <value>The trademark image.</value>
        public Image TrademarkImage {
            get { return this.trademarkImage; }
            set {
                if (this.trademarkImage != value) {
                    this.trademarkImage = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("TrademarkImage"));
                    // Only a non-null trademark starts a new merge. Setting null keeps the current
                    // Image, and the next merge draws the built-in image instead.
                    if (this.TrademarkImage != null) {
                        this.MergeImages();
                    }
                }
            }
        }

        /// <summary>
        /// Gets the final image used by this instance and used to generate the report.
        /// </summary>
        /// <remarks>
        /// The image is written to a temporary file then read to avoid the pending read error
        /// when exporting the image.
        /// When generating the image the aspect ratio of the image is kept.
        /// The logo width is fixed to 260 pixels.
        /// If a trademark is to be used a space of 102 pixels is added at the bottom but the image remains the same.
        /// </remarks>
        /// <value>The image representing the final report logo.</value>
        public Uri Image {
            get { return this.image; }
            private set {
                // Each merge produces a new temporary file path, so the event fires after every
                // merge that writes a file.
                if (this.image != value) {
                    this.image = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("Image"));
                }
            }
        }

        /// <summary>
        /// Property changed event
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.PropertyChangedEventArgs"/> instance containing the event data.</param>
        private void OnPropertyChanged(PropertyChangedEventArgs e) {
            if (e == null) {
                throw new ArgumentNullException("e");
            }

            if (this.PropertyChanged != null) {
                this.PropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Logo"/> class.
        /// </summary>
        public Logo() {
        }

        #region Serialization

        /// <summary>
        /// Initializes a new instance of the <see cref="Logo"/> class.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <param name="context">The context.</param>
        private Logo(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            // The original is restored first, while the trademark flag is still false, so the
            // first merge gives the plain scaled image.
            this.OriginalImage = info.GetValue("Logo.OriginalImage", typeof(Image)) as Image;
            // Setting the flag afterwards re-merges with the trademark only when the stored value
            // is true. TrademarkImage and CanUseZallanexTrademark are not stored, so a reloaded
            // logo uses the built-in trademark image.
            this.UseZallanexTrademark = info.GetBoolean("Logo.UseZallanexTrademark");
        }

        /// <summary>
        /// Populates a <see cref="T:System.Runtime.Serialization.SerializationInfo"/> with the data needed to serialize the target object.
        /// </summary>
        /// <param name="info">The <see cref="T:System.Runtime.Serialization.SerializationInfo"/> to populate with data.</param>
        /// <param name="context">The destination (see <see cref="T:System.Runtime.Serialization.StreamingContext"/>) for this serialization.</param>
        /// <exception cref="T:System.Security.SecurityException">The caller does not have the required permission. </exception>
        /// <PermissionSet>
        /// <IPermission class="System.Security.Permissions.SecurityPermission, mscorlib, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089" version="1" Flags="SerializationFormatter"/></PermissionSet>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public void GetObjectData(SerializationInfo info, StreamingContext context) {
            if (info == null) {
                throw new ArgumentNullException("info");
            }

            // Only the original image and the trademark flag are written. The computed Image path
            // is rebuilt on load.
            info.AddValue("Logo.OriginalImage", this.OriginalImage, typeof(Image));
            info.AddValue("Logo.UseZallanexTrademark", this.UseZallanexTrademark, typeof(bool));
        }
        #endregion

        /// <summary>
        /// Merges the orignale and the trademark image to a new image
        /// </summary>
        private void MergeImages() {
            // Without an original image nothing happens, and Image keeps its current value.
            if (this.UseZallanexTrademark && this.OriginalImage != null) {
                // create two new images, as the write to the image causes the pending read error it is only used as a source for copy
                var newImage = new Bitmap(260, 260 * this.OriginalImage.Height / this.OriginalImage.Width + 102);
                using (var image = Graphics.FromImage(newImage)) {
                    // The original is stretched into the top 260 x scaled-height area. In the
                    // example that area is 260x195.
                    image.DrawImage(this.OriginalImage, new Rectangle(new Point(0, 0), new Size(260, 260 * this.OriginalImage.Height / this.OriginalImage.Width)));
                    if (this.TrademarkImage != null) {
                        // The trademark is drawn at its own size, starting just below the scaled
                        // logo, at y = 195 in the example.
                        image.DrawImage(this.TrademarkImage, new Point(0, 260 * this.OriginalImage.Height / this.OriginalImage.Width));
                    }
                    else {
                        // Without a custom trademark image, the built-in resource image fills the
                        // band.
                        image.DrawImage(Properties.Resource.MadeWithToolImage, new Point(0, 260 * this.OriginalImage.Height / this.OriginalImage.Width));
                    }
                    image.Save();
                }

                // write the resulting image to a temp dir
                string temp = Path.GetTempFileName();
                newImage.Save(temp);
                newImage.Dispose();
                this.Image = new Uri(temp);
            }
            else {
                if (this.OriginalImage != null) {
                    // Without the trademark the logo is only rescaled to 260 pixels wide. Example:
                    // 300x200 gives 260*200/300 = 173 pixels high.
                    Image newImage = new Bitmap(this.OriginalImage, 260, 260 * this.OriginalImage.Height / this.OriginalImage.Width);
                    string temp = Path.GetTempFileName();
                    newImage.Save(temp);
                    newImage.Dispose();
                    this.Image = new Uri(temp);
                }
            }
        }
    }
}
