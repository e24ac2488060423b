using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using JaldeMex.CustomerSoftware.IdqsFoundations.Configuration;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using SEProductSheetResource = JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.Resources.ProductSheetResource;

namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// Groups characteristics for display, skipping those already shown elsewhere on the sheet.
    /// </summary>
    public class CharacteristicGroupViewModel : ViewModelBase
    {
        #region Fields
        readonly ObservableCollection<CharacteristicViewModel> characteristics;
        string name;
        #endregion

        #region Public properties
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

        public ObservableCollection<CharacteristicViewModel> Characteristics
        {
            get { return this.characteristics; }
        }
        #endregion

        #region Constructors
        public CharacteristicGroupViewModel(CharacteristicGroup characteristicGroup, List<string> alreadyDisplayedCstics)
        {
            if (characteristicGroup == null)
            {
                throw new ArgumentNullException("characteristicGroup");
            }

            // The group with Id "DEFAULT" gets the localized fallback name instead of its own;
            // other groups must have a non-null Name.
            this.name = characteristicGroup.Id == "DEFAULT"
                            ? SEProductSheetResource.defaultCharacteristicGroupName
                            : characteristicGroup.Name[CultureInfo.CurrentUICulture];

            this.characteristics = new ObservableCollection<CharacteristicViewModel>();
            foreach (var characteristic in characteristicGroup.Characteristics)
            {
                // alreadyDisplayedCstics must be non-null; identifiers are matched by the list's
                // default equality, so matching is case-sensitive.
                if (!alreadyDisplayedCstics.Contains(characteristic.Identifier))
                    this.characteristics.Add(new CharacteristicViewModel(characteristic));
            }
        }
        #endregion
    }
}
