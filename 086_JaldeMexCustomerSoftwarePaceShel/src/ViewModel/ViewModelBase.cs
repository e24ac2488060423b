/*
 * Base for view models that raise PropertyChanged through OnPropertyChanged and share one static
 * touch flag across every instance.
 */
using System.Resources;
using System.ComponentModel;
using System.Diagnostics;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so SetTouchAvailability affects all view models at once, and IsTouchEnabled
        /// raises no change notification when it changes.
        /// </summary>
        private static bool isTouchAvailable;

        public static void SetTouchAvailability( bool touchAvailable)
        {
            isTouchAvailable = touchAvailable;
        }

        public bool IsTouchEnabled
        {
            get
            {
                return isTouchAvailable;
            }
        }

        /// <summary>
        /// Calls to this method are removed from builds that do not define DEBUG.
        /// </summary>
        [Conditional( "DEBUG" ), DebuggerStepThrough]
        public void VerifyPropertyName(string propertyName)
        {
            // Look up the property name among the public instance properties of this object.
            if (!string.IsNullOrEmpty(propertyName))
            {
                var property = TypeDescriptor.GetProperties( this )[propertyName];
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the handler to a local means a subscriber removed between the null check and
            // the call cannot cause a null reference.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler( this,  new PropertyChangedEventArgs( propertyName ) );
            }
        }
    }
}
