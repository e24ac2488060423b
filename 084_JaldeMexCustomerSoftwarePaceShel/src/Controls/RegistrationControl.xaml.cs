/*
 * Drives the registration panel from a RegistrationViewModel that arrives as its DataContext. The
 * control subscribes to the view model's PropertyChanged and reacts to two properties. A change to
 * IsValidCode plays one of two storyboards. A change to IsConnectionOk either opens a modal
 * RegistrationWebForm that posts the view model's data, or shows a warning dialog with the
 * registration address. From that dialog the user can print the address or save it to a text file,
 * and a failure in either path is reported in an error message box.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Drawing.Printing;
using JaldeMex.CustomerSoftware.Pace.Shell.ViewModel;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Helpers;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage.Resources;
using JaldeMex.CustomerSoftware.Pace.Shell.Controls.StartPage;


namespace JaldeMex.CustomerSoftware.Pace.Shell.Controls
{
    /// <summary>
    /// Interaction logic for RegistrationControl.xaml
    /// </summary>
    public sealed partial class RegistrationControl : UserControl
    {
        /// <summary>
        /// Last RegistrationViewModel received through DataContext; stays null until one is
        /// assigned, and the handlers and dialog methods read it.
        /// </summary>
        RegistrationViewModel registrationViewModel;

        public RegistrationControl()
        {            
            InitializeComponent();
        }

        /// <summary>
        /// The as cast yields null for any other DataContext (including null), in which case the
        /// field and existing subscriptions are left unchanged.
        /// </summary>
        void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            RegistrationViewModel vm = e.NewValue as RegistrationViewModel;
            if (vm != null)
            {
                registrationViewModel = vm;
                vm.PropertyChanged += RegistrationViewModelPropertyChanged;
            }
        }

        /// <summary>
        /// Only "IsValidCode" and "IsConnectionOk" are acted on; the storyboard is chosen inside
        /// the checks and started once at the end, so other property names play nothing.
        /// </summary>
        void RegistrationViewModelPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            Storyboard animation = null;
            if (registrationViewModel != null)
            {
                if (String.Equals(e.PropertyName, "IsValidCode", StringComparison.Ordinal))
                {
                    if (registrationViewModel.IsValidCode)
                    {
                        // FindResource searches this control's resource lookup; the as cast leaves
                        // animation null if the resource is not a Storyboard, so nothing plays.
                        animation = FindResource("OnRightKey") as Storyboard;
                    }
                    else
                    {
                        animation = FindResource("OnWrongKey") as Storyboard;
                    }
                }
                // Each notification for this name opens a modal window, so this handler blocks
                // until the user closes it.
                if (String.Equals(e.PropertyName, "IsConnectionOk", StringComparison.Ordinal))
                {
                    if (!registrationViewModel.IsConnectionOk)
                    {
                        ShowConnectionIssueDialogBox();
                    }
                    else
                    {
                        RegistrationWebForm registrationWebForm;
                        // The form is given the POST address and the body built by GetPostData;
                        // the dialog below shows the GET address instead.
                        registrationWebForm = new RegistrationWebForm(registrationViewModel.RegistrationWebsiteUriPost, registrationViewModel.GetPostData());
                        registrationWebForm.ShowDialog();
                    }
                }
            }
            if (animation != null)
            {
                animation.Begin();
            }
        }

        /// <summary>
        /// Show Connection issue dialog box
        /// </summary>
        private void ShowConnectionIssueDialogBox()
        {
            // Detail mode with the GET address as content lets the user read the address that
            // cannot be reached.
            DialogInformation dialogInformation = new DialogInformation
            {
                DisplayMode = DialogDisplayMode.Detail,
                Title = StartPageResource.msgRegistrationNoConnectionTitle,
                Instruction = StartPageResource.msgRegistrationNoConnection,
                Content = registrationViewModel.RegistrationWebsiteUriGet.ToString(),
                Icon = DialogIcon.Warning,
            };

            // Button Print
            DialogButtonItem buttonPrint = new DialogButtonItem()
            {
                Result = DialogButtonResult.Ok,
                Caption = StartPageResource.btnRegistrationPrint,
                Description = StartPageResource.btnRegistrationPrintCaption,
            };
            // Each button's Result is what the switch below maps back: Ok prints, Yes saves,
            // Cancel does nothing.
            dialogInformation.AddButtonItem(buttonPrint);

            // Button Save
            DialogButtonItem buttonSave = new DialogButtonItem()
            {
                Result = DialogButtonResult.Yes,
                Caption = StartPageResource.btnRegistrationSave,
                Description = StartPageResource.btnRegistrationSaveCaption,
            };
            dialogInformation.AddButtonItem(buttonSave);

            // Button Cancel
            DialogButtonItem buttonCancel = new DialogButtonItem()
            {
                Result = DialogButtonResult.Cancel,
                Caption = StartPageResource.btnClose,
            };
            dialogInformation.AddButtonItem(buttonCancel);

            // The dialog's owner is the nearest Window found up the visual tree from this control.
            DialogWindow dialogWindow = new DialogWindow(TreeHelper.FindVisualAncestor<Window>(this), dialogInformation);
            dialogWindow.ShowDialog();

            // Cancel and any other result fall through with no action.
            switch (dialogWindow.Result)
            {
                case DialogButtonResult.Ok:
                    PrintUrl();
                    break;
                case DialogButtonResult.Yes:
                    SaveUrl();
                    break;
            }

        }

        /// <summary>
        /// Save Url in text file
        /// </summary>
        private void SaveUrl()
        {
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();

            saveFileDialog.FileName = StartPageResource.lblRegistrationSaveFileName;
            saveFileDialog.Filter = StartPageResource.lblRegistrationSaveFilter;
            saveFileDialog.DefaultExt = StartPageResource.lblRegistrationSaveFilterDefault;

            // Declared outside the try so the finally block can close it; it stays null when the
            // user cancels the dialog.
            StreamWriter writer = null;
            try
            {
                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    writer = new StreamWriter(saveFileDialog.FileName);
                    // Write(object) writes the Uri's ToString text, so the file holds only the
                    // address.
                    writer.Write(registrationViewModel.RegistrationWebsiteUriGet);
                }
            }
            catch (IOException)
            {
                // Only IOException is handled here; other exception types leave the method after
                // the writer is closed.
                MessageDialogBox.ShowDialog(
                    StartPageResource.msgRegistrationErrorTitle,
                    StartPageResource.msgRegistrationSaveError,
                    DialogIcon.Error,
                    DialogButtons.Ok);
            }
            finally
            {                
                if (writer != null)
                {
                    writer.Close();
                }
            }            
        }

        /// <summary>
        /// Prints the GET address as text; an InvalidPrinterException, raised when no usable
        /// printer is configured, is turned into the error message box.
        /// </summary>
        private void PrintUrl()
        {
            try
            {
                MultipadPrintDocument printDocument = new MultipadPrintDocument();
                printDocument.Text = registrationViewModel.RegistrationWebsiteUriGet.ToString();
                printDocument.Print();
            }
            catch (InvalidPrinterException)
            {
                MessageDialogBox.ShowDialog(
                    StartPageResource.msgRegistrationErrorTitle,
                    StartPageResource.msgRegistrationSaveError,
                    DialogIcon.Error,
                    DialogButtons.Ok);
            }
        }
    }
}
