using System.ComponentModel;
using System.Windows;
using System.Windows.Forms;
using Microsoft.Win32;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls;
using forms = System.Windows.Forms;

namespace JaldeMex.CustomerSoftware.SRP.Tools.WinformXamlSwitcherControl
{
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for WinformXamlControl.xaml
    /// </summary>
    public partial class WinformXamlSwitcher : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Hosts a single Windows Forms control inside WPF. The hosted control can be hidden and
        /// shown again so WPF content can appear above it.
        /// </summary>
        public WinformXamlSwitcher()
        {
            this.InitializeComponent();
            this.SnapsToDevicePixels = true;
            windowsFormsHost.SnapsToDevicePixels = true;
        }

        public void AddWinform(forms.Control control)
        {
            // Assigning replaces any control already hosted, so only one is held at a time.
            this.windowsFormsHost.Child = control;
        }

        public void HideWinform()
        {
            this.windowsFormsHost.Hide();
        }

        public void ShowWinform()
        {
            this.windowsFormsHost.Restore();
        }

        #region System.ComponentModel.INotifyPropertyChanged properties.

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string name)
        {
            // Copying the handler first means a subscriber that detaches between the null check
            // and the call can't cause a null reference.
            PropertyChangedEventHandler handler = this.PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }

        #endregion
    }
}
