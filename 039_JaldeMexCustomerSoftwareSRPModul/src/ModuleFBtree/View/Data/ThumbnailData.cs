using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;


namespace JaldeMex.CustomerSoftware.SRP.Modules.MyEcodial.ModuleFBtree.View.Data
{
    /// <summary>
    /// One selectable component thumbnail. Only the selection flag raises change notifications;
    /// size, brush and guid do not.
    /// </summary>
    public class ThumbnailData : INotifyPropertyChanged
    {
        private bool isSelectedComponent;
        public double ThumbWidth { get; set; }
        public double ThumbHeight { get; set; }
        public DrawingBrush ThumbBrush { get; set; }
        public Guid ComponentGuid { get; set; }

        public bool IsSelectedComponent
        {
            get { return isSelectedComponent; }
            set
            {
                isSelectedComponent = value;
                // The event is raised on every set, even when the value does not change.
                OnPropertyChanged("IsSelectedComponent");
            }
        }

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Compiled only in DEBUG builds. Calls to it are dropped in release builds, so it must
        /// have no side effects.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        [System.Diagnostics.Conditional("DEBUG")]
        public void VerifyPropertyName(string propertyName)
        {
            if (TypeDescriptor.GetProperties(this)[propertyName] == null)
            {
                System.Diagnostics.Debug.Fail("Property not in class: " + propertyName);
            }
        }

        /// <summary>
        /// Raises the PropertyChanged event.
        /// </summary>
        /// <param name="propertyName">The name of the property that changed.</param>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so a subscriber removed on another thread
            // cannot leave it null between the check and the call.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
