using System.Windows;
using JaldeMex.Omega.Ets;
using JaldeMex.Omega.Common.Toolkit;
using JaldeMex.eConfigure.Tools.CatalogImport.Resources;

namespace JaldeMex.eConfigure.Tools.CatalogImport
{
    /// <summary>
    /// Every setter raises PropertyChanged only when the value actually changes.
    /// </summary>
    public class CatalogImportWizardViewModel : NotifyPropertyChangedBase
    {
        /// <summary>
        /// Both version strings show the unknown text until the loader sets them.
        /// </summary>
        private string currentCatalogVersion = Resources_CatalogImport.txtUnknown;

        public string CurrentCatalogVersion
        {
            get
            {
                return currentCatalogVersion;
            }
            set
            {
                if (currentCatalogVersion != value)
                {
                    currentCatalogVersion = value;
                    OnPropertyChanged("CurrentCatalogVersion");
                }
            }
        }

        private string importCatalogVersion = Resources_CatalogImport.txtUnknown;

        public string ImportCatalogVersion
        {
            get
            {
                return importCatalogVersion;
            }
            set
            {
                if (importCatalogVersion != value)
                {
                    importCatalogVersion = value;
                    OnPropertyChanged("ImportCatalogVersion");
                }
            }
        }

        private string errorMessage = string.Empty;

        public string ErrorMessage
        {
            get
            {
                return errorMessage;
            }
            set
            {
                if (errorMessage != value)
                {
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
        }

        private string informationMessage = string.Empty;

        public string InformationMessage
        {
            get
            {
                return informationMessage;
            }
            set
            {
                if (informationMessage != value)
                {
                    informationMessage = value;
                    OnPropertyChanged("InformationMessage");
                }
            }
        }

        private int progressPercentage = 0;

        public int ProgressPercentage
        {
            get
            {
                return progressPercentage;
            }
            set
            {
                if (progressPercentage != value)
                {
                    progressPercentage = value;
                    OnPropertyChanged("ProgressPercentage");
                }
            }
        }

        private Visibility progressBarVisibility = Visibility.Collapsed;

        public Visibility ProgressBarVisibility
        {
            get
            {
                return progressBarVisibility;
            }
            set
            {
                if (progressBarVisibility != value)
                {
                    progressBarVisibility = value;
                    OnPropertyChanged("ProgressBarVisibility");
                }
            }
        }

        /// <summary>
        /// Both buttons start disabled; the wizard enables them once the checks finish or fail.
        /// </summary>
        private bool closeButtonEnabled = false;

        public bool CloseButtonEnabled
        {
            get
            {
                return closeButtonEnabled;
            }
            set
            {
                if (closeButtonEnabled != value)
                {
                    closeButtonEnabled = value;
                    OnPropertyChanged("CloseButtonEnabled");
                }
            }
        }

        /// <summary>
        /// When AutoClose runs, the wizard temporarily replaces this text with a seconds countdown.
        /// </summary>
        private string closeButtonTitle = Resources_CatalogImport.btnClose;

        public string CloseButtonTitle
        {
            get
            {
                return closeButtonTitle;
            }
            set
            {
                if (closeButtonTitle != value)
                {
                    closeButtonTitle = value;
                    OnPropertyChanged("CloseButtonTitle");
                }
            }
        }


        private bool importButtonEnabled = false;

        public bool ImportButtonEnabled
        {
            get
            {
                return importButtonEnabled;
            }
            set
            {
                if (importButtonEnabled != value)
                {
                    importButtonEnabled = value;
                    OnPropertyChanged("ImportButtonEnabled");
                }
            }
        }
    }
}
