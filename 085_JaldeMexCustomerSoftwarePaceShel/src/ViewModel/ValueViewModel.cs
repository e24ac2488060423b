using System;
using System.Globalization;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// Holds one value's localized name and description, read once for the current UI culture at
    /// construction.
    /// </summary>
    public class ValueViewModel : ViewModelBase
    {
        #region Fields
        string description;
        string name;
        #endregion

        #region Public properties
        public string Description
        {
            get { return this.description; }
            set
            {
                // Setters compare ordinally, so "abc" to "ABC" replaces the old text and
                // raises a notification.
                if (!string.Equals(this.description, value, StringComparison.Ordinal))
                {
                    this.description = value;
                    this.OnPropertyChanged("Description");
                }
            }
        }

        public string Name
        {
            get { return name; }
            set
            {
                if (!string.Equals(name, value, StringComparison.Ordinal))
                {
                    name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        #endregion

        #region Constructors
        public ValueViewModel(ValueDescriptor valueDescriptor)
        {
            if (valueDescriptor == null) { throw new ArgumentNullException("valueDescriptor"); }

            // A null localized text becomes an empty string, so bindings never see null from
            // construction.
            this.description = valueDescriptor.Description != null ? valueDescriptor.Description[CultureInfo.CurrentUICulture] : string.Empty;
            this.name = valueDescriptor.Name != null ? valueDescriptor.Name[CultureInfo.CurrentUICulture] : string.Empty;
        }
        #endregion
    }
}
