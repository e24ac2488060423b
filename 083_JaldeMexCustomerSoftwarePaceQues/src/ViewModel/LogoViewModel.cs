using System;
using System.Drawing;
using System.IO;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.Resources;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.QuestionFormsGui.ViewModel
{
    /// <summary>
    /// ViewModel for Logo classes
    /// </summary>
    public class LogoViewModel : ViewModelBase
    {
        private Logo logo;
        private bool isRestricted;
        private ICommand browseCommand;
        private ICommand removeCommand;

        /// <summary>
        /// Gets the logo image.
        /// </summary>
        public Uri LogoImage
        {
            // The view reads the image from the logo; UseZallanexTrademark raises LogoImage
            // because the image shown follows that flag.
            get { return this.logo.Image; }
        }

        /// <summary>
        /// Gets or sets the UseZallanexTrademark.
        /// </summary>
        public bool UseZallanexTrademark
        {
            get
            {
                return this.logo.UseZallanexTrademark;
            }

            set
            {
                this.logo.UseZallanexTrademark = value;
                OnPropertyChanged("LogoImage");
            }
        }

        /// <summary>
        /// Gets or sets the CanUseZallanexTrademark.
        /// </summary>
        public bool CanUseZallanexTrademark
        {
            get
            {
                return this.logo.CanUseZallanexTrademark;
            }

            set
            {
                this.logo.CanUseZallanexTrademark = value;
            }
        }

        /// <summary>
        /// Gets the Logo user can see
        /// </summary>
        public bool SeeUseZallanexTrademark
        {
            get
            {
                // The trademark choice is offered only once a logo image has been loaded.
                return (this.logo.OriginalImage != null);
            }
        }

        /// <summary>
        /// Gets whether the question is restricted.
        /// </summary>
        public bool IsRestricted
        {
            get
            {
                return this.isRestricted;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogoViewModel"/> class.
        /// </summary>
        /// <param name="logo">The logo represented by this instance.</param>
        /// <param name="isRestricted">Is a restricted question?</param>
        public LogoViewModel(Logo logo, bool isRestricted)
        {
            if (logo == null)
            {
                throw new ArgumentNullException("logo");
            }

            this.logo = logo;
            this.isRestricted = isRestricted;
        }

        /// <summary>
        /// Gets the Browse Command.
        /// </summary>
        public ICommand BrowseCommand
        {
            get
            {
                if (this.browseCommand == null)
                {
                    // Built once on first use, so every binding gets the same command instance.
                    this.browseCommand = new RelayCommand(this.Browse);
                }

                return this.browseCommand;
            }
        }

        /// <summary>
        /// Opens a file browser from which the user can select a new image for the logo.
        /// </summary>
        private void Browse()
        {
            DialogService dialogService = new DialogService();
            string selectedImage = dialogService.GetOpenFileName(
                    QuestionFormsResource.lblFilterName + "(*.jpg;*.png;*.gif;*.bmp)|*.jpg;*.png;*.gif;*.bmp",
                    string.Empty,
                    true,
                    false,
                    true);

            // An empty path means the dialog was closed without a choice, and the current logo is
            // kept.
            if (!string.IsNullOrEmpty(selectedImage))
            {
                try
                {
                    // Image.FromFile throws OutOfMemoryException for a file that is not a valid
                    // image, as well as FileNotFoundException and ArgumentException; each one
                    // shows the same warning and keeps the current logo.
                    logo.OriginalImage = Image.FromFile(selectedImage);
                    // An empty name refreshes every binding, including SeeUseZallanexTrademark and
                    // the image.
                    this.OnPropertyChanged(string.Empty);
                }
                catch (OutOfMemoryException)
                {
                    MessageDialogBox.ShowDialog(
                       QuestionFormsExceptionResource.ErrorLoadFileTitle,
                       QuestionFormsExceptionResource.ErrorLoadFileMessage,
                       DialogIcon.Warning,
                       DialogButtons.OK);
                }
                catch (FileNotFoundException)
                {
                    MessageDialogBox.ShowDialog(
                        QuestionFormsExceptionResource.ErrorLoadFileTitle,
                        QuestionFormsExceptionResource.ErrorLoadFileMessage,
                        DialogIcon.Warning,
                        DialogButtons.OK);
                }
                catch (ArgumentException)
                {
                    MessageDialogBox.ShowDialog(
                        QuestionFormsExceptionResource.ErrorLoadFileTitle,
                        QuestionFormsExceptionResource.ErrorLoadFileMessage,
                        DialogIcon.Warning,
                        DialogButtons.OK);
                }
            }
        }

        /// <summary>
        /// Gets the RemoveCommand
        /// </summary>
        public ICommand RemoveCommand
        {
            get
            {
                if (this.removeCommand == null)
                {
                    // Remove is enabled only while a logo image is loaded.
                    this.removeCommand = new RelayCommand(this.Remove, this.CanRemove);
                }

                return this.removeCommand;
            }
        }

        /// <summary>
        /// Checks if remove can be called.
        /// </summary>
        /// <returns>True if remove can be called.</returns>
        private bool CanRemove()
        {
            return this.logo.OriginalImage != null;
        }

        /// <summary>
        /// Removes the actual image.
        /// </summary>
        private void Remove()
        {
            // The trademark flag is turned off together with the image, so it does not stay set
            // once there is no image.
            this.logo.UseZallanexTrademark = false;
            this.logo.OriginalImage = null;
            this.OnPropertyChanged(string.Empty);
        }
    }
}
