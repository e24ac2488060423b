/*
 * Code-behind for a WPF user control that loads its XAML-defined content and attaches a handler
 * that runs whenever the control's data context is replaced.
 */
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.SRP.Modules.Schema.Control
{
    /// <summary>
    /// Logique d'interaction pour UCSchemaMoi.xaml
    /// </summary>
    public partial class UCSchemaMoi : UserControl
    {
        public UCSchemaMoi()
        {
            InitializeComponent();
            
            this.DataContextChanged += UCSchemaMoi_DataContextChanged;
        }

        private void UCSchemaMoi_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }
    }
}
