using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// Bindable data for one external link; LinkUrl and DisplayedUrl are kept separately and set
    /// independently.
    /// </summary>
    public class ExternalLinkViewModel : ViewModelBase
    {
        private string name;
        private string description;
        private Uri linkUrl;
        private Uri displayedUrl;

        public string Name
        {
            get { return this.name; }
            set
            {
                if (!string.Equals(this.name, value, StringComparison.Ordinal))
                {
                    this.name = value;
                    this.OnPropertyChanged("Name");
                }
            }
        }

        public string Description
        {
            get { return this.description; }
            set
            {
                if (!string.Equals(this.description, value, StringComparison.Ordinal))
                {
                    this.description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }

        public Uri LinkUrl
        {
            get { return this.linkUrl; }
            set
            {
                // Uri's inequality operator compares values, so an equal Uri assigned again raises
                // no notification.
                if (this.linkUrl != value)
                {
                    this.linkUrl = value;
                    this.OnPropertyChanged("LinkUrl");
                }
            }
        }

        public Uri DisplayedUrl
        {
            get { return this.displayedUrl; }
            set
            {
                if (this.displayedUrl != value)
                {
                    this.displayedUrl = value;
                    this.OnPropertyChanged("DisplayedUrl");
                }
            }
        }
    }
}
