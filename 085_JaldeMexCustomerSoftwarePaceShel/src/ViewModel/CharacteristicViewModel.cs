using System;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    public class CharacteristicViewModel : ViewModelBase
    {
        #region Fields
        string description;
        string name;
        readonly ObservableCollection<ValueViewModel> values;
        #endregion

        #region Constructors
/// <summary>
/// Values are sorted by their name in the current UI culture, so display order follows the
/// localized names.
/// </summary>
public CharacteristicViewModel(ConfiguredCharacteristic configuredCharacteristic)
        {
            if (configuredCharacteristic == null)
            {
                throw new ArgumentNullException("configuredCharacteristic");
            }

            // Descriptor is dereferenced without a check; only the name and description texts may
            // be null.
            this.name = configuredCharacteristic.Descriptor.Name != null ? configuredCharacteristic.Descriptor.Name[CultureInfo.CurrentUICulture] : string.Empty;
            this.description = configuredCharacteristic.Descriptor.Description != null ? configuredCharacteristic.Descriptor.Description[CultureInfo.CurrentUICulture] : string.Empty;
            this.values = new ObservableCollection<ValueViewModel>();
            if (configuredCharacteristic.CurrentValues != null)
            {
                // The sort key reads Name directly, so a value with a null Name throws here even
                // though ValueViewModel tolerates it.
                foreach (ValueDescriptor value in configuredCharacteristic.CurrentValues.OrderBy(x => x.Name[CultureInfo.CurrentUICulture]))
                {
                    this.values.Add(new ValueViewModel(value));
                }
            }
        }
        #endregion

        #region Public properties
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

        public ObservableCollection<ValueViewModel> Values
        {
            get { return this.values; }
        }
        #endregion
    }
}
