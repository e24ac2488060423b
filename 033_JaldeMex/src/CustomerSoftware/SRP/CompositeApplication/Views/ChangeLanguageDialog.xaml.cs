/*
 * Window that loads the language dialog markup and binds it to a new view model, which reads and
 * saves the shared user settings.
 */
using System.Windows;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.ViewModel;


namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Views
{
    /// <summary>
    /// Interaction logic for ChangeLanguageDialog.xaml
    /// </summary>
    public partial class ChangeLanguageDialog : Window
    {
        public ChangeLanguageDialog()
        {
            InitializeComponent();

            DataContext = new ChangeLanguageDialogViewModel();
        }
    }
}
