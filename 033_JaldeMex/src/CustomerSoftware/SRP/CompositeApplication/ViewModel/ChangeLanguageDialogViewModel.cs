/*
 * Backs the language dialog. It lists the cultures named in the AvailableLanguages setting, binds
 * the chosen one straight to the shared user settings, and supplies localized captions. Choosing a
 * language only changes the settings in memory; the save command writes them out and then closes
 * the main window. The selection is stored as a culture name such as fr-CA and read back through
 * CultureInfo.GetCultureInfo.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Globalization;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.CompositeApplicationSettings;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.ViewModel
{
    public class ChangeLanguageDialogViewModel : ViewModelBase
    {
        #region property

        /// <summary>
        /// No field backs this property. The getter and setter go straight to ApplicationLanguage,
        /// and setting it raises no change notification.
        /// </summary>
        public CultureInfo SelectedLanguage
        {
            get
            {
                // Throws for a null name or a name that is not a known culture.
                return CultureInfo.GetCultureInfo(CompositeApplicationUserSettings.Instance.ApplicationSettings.ApplicationLanguage);
            }
            set
            {
                CompositeApplicationUserSettings.Instance.ApplicationSettings.ApplicationLanguage = value.Name;
            }
        }

        public ObservableCollection<CultureInfo> AvailableLanguages
        {
            get
            {
                return availableLanguages;
            }
        }

        #region RelayCommand

        public ICommand SaveAndCloseCommand
        {
            get
            {
                // Built on first read and reused afterwards.
                return saveAndCloseCommand ?? (saveAndCloseCommand = new RelayCommand(SaveAndCloseCommandExecute));
            }
        }
        #endregion
        public string SaveAndCloseButtonLabel
        {
            get
            {
                return saveAndCloseButtonLabel;
            }
            set
            {
                if (saveAndCloseButtonLabel != value)
                {
                    saveAndCloseButtonLabel = value;
                    OnPropertyChanged("SaveAndCloseButtonLabel");
                }
            }
        }

        public string TitleText
        {
            get
            {
                return titleText;
            }
            set
            {
                if (titleText != value)
                {
                    titleText = value;
                    OnPropertyChanged("TitleText");
                }
            }
        }

        public string DialogBoxTitle
        {
            get
            {
                return dialogBoxTitle;
            }
            private set
            {
                if (dialogBoxTitle != value)
                {
                    dialogBoxTitle = value;
                    OnPropertyChanged("DialogBoxTitle");
                }
            }
        }
        #endregion
        #region Variables

        readonly ObservableCollection<CultureInfo> availableLanguages;
        private ICommand saveAndCloseCommand;
        private string dialogBoxTitle;
        private string titleText;
        private string saveAndCloseButtonLabel;
        private readonly ComponentResourceManager componentResourceManager;
        #endregion

        #region Constructor
        public ChangeLanguageDialogViewModel()
        {
            componentResourceManager = new ComponentResourceManager(typeof(CompositeApplicationResource));
            availableLanguages = new ObservableCollection<CultureInfo>();
            // The setting is a comma-separated list, en-US,fr-CA by default, which gives two
            // cultures in that order.
            foreach (string language in JaldeMex.CustomerSoftware.SRP.CompositeApplication.Properties.Settings.Default.AvailableLanguages.Split(new[] { ',' }))
            {
                availableLanguages.Add(CultureInfo.GetCultureInfo(language));
            }

            // Passes the stored language through the property, which writes back the culture's
            // normalized name, so en-us is saved as en-US.
            SelectedLanguage = CultureInfo.GetCultureInfo(CompositeApplicationUserSettings.Instance.ApplicationSettings.ApplicationLanguage);
            // Captions are written to the fields, so no change notifications are raised during
            // construction.
            saveAndCloseButtonLabel = componentResourceManager.GetStringFromKey("Msg_OK");
            titleText = componentResourceManager.GetStringFromKey("UserSettings_ComboBoxLabel"); 
            dialogBoxTitle = componentResourceManager.GetStringFromKey("UserSettings_DialogBoxTitle");
        }
        #endregion
        /// <summary>
        /// Persists the shared settings, then closes whichever window is the application's main
        /// window.
        /// </summary>
        static void SaveAndCloseCommandExecute()
        {
            CompositeApplicationUserSettings.Instance.Save();
            Application.Current.MainWindow.Close();
        }
    }
}
