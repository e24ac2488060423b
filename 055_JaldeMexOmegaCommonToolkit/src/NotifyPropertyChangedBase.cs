using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace JaldeMex.Omega.Common.Toolkit
{
    /// <summary>
    /// Base class for view models and settings that raise property change notifications.
    /// </summary>
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
