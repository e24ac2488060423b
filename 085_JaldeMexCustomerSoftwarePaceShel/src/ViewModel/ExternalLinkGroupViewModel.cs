using System.Collections.ObjectModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// A named group of external links of the sheet.
    /// </summary>
    public class ExternalLinkGroupViewModel : ViewModelBase
    {
        private readonly string name;
        private readonly ObservableCollection<ExternalLinkViewModel> details = new ObservableCollection<ExternalLinkViewModel>();

        public ExternalLinkGroupViewModel(string name)
        {
            this.name = name;
        }

        public string Name
        {
            get { return this.name; }
        }

        public ObservableCollection<ExternalLinkViewModel> Details
        {
            get { return this.details; }
        }
    }
}
