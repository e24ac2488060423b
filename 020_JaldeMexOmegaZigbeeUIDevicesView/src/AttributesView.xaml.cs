/*
 * Code-behind for a WPF user control whose constructor only loads the XAML-defined content through
 * InitializeComponent.
 */
using System.Windows.Controls;
using Microsoft.Win32;
using JaldeMex.Omega.Zigbee.UI.Devices.Resources;

namespace JaldeMex.Omega.Zigbee.UI.Devices.Views
{
    /// <summary>
    /// Logique d'interaction pour AttributesView.xaml
    /// </summary>
    public partial class AttributesView : UserControl
    {
        public AttributesView()
        {
            InitializeComponent();
        }
    }
}
