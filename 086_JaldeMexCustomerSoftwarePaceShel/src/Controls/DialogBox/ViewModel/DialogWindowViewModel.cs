/*
 * Presents an IDialogInformation to a dialog view: most properties pass its values straight
 * through, help captions and URIs become null when the help item is absent, and the Visibility
 * properties turn the presence of content, footer, help items or a display mode into Visible or
 * Collapsed. The commands are created on first read. CloseCommand stores the chosen button's
 * result and then raises RequestClose, so a handler can read DialogResult at once. Images come
 * from png resources embedded in this assembly and are frozen after loading, while IconUri builds
 * relative bmp paths instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.ViewModel;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.ViewModel
{
    public class DialogWindowViewModel
    {
        /// <summary>
        /// Prefix for the relative bmp URIs built by GetUriForIcon only; the Icon and TaskArrowIcon
        /// images do not use it and are read from embedded png resources under a different name.
        /// </summary>
        private const string IconsPath = "Resources/Icons/";

        private readonly IDialogInformation dialogInformation;
        /// <summary>
        /// Loaded once in each constructor and returned as the same instance on every read, unlike
        /// Icon, which builds a new image on each get.
        /// </summary>
        private readonly BitmapImage taskArrowIcon; 

        private ICommand closeCommand;
        private ICommand navigateCommand;
        /// <summary>
        /// Holds the enum's default value until CloseExecute runs for the first time.
        /// </summary>
        private DialogButtonResult dialogResult;

        /// <summary>
        /// Raised by CloseExecute only after dialogResult has been set, so a handler already sees
        /// the final result.
        /// </summary>
        public event EventHandler RequestClose;

        #region Public Commands

        public ICommand CloseCommand
        {
            get
            {
                // Lazy creation: the first read builds the command and later reads return the same
                // instance, so every binding shares one command.
                if (closeCommand == null)
                {
                    // The parameter can arrive as null, for example when no command parameter is
                    // bound; CloseExecute then records Cancel.
                    closeCommand = new RelayCommand<IDialogButtonItem>(item => CloseExecute(item));
                }

                return closeCommand;
            }
        }

        public ICommand NavigateCommand
        {
            get
            {
                if (navigateCommand == null)
                {
                    // Navigate is static and ignores a null Uri, so a help link with no Uri does
                    // nothing when executed.
                    navigateCommand = new RelayCommand<Uri>(Navigate);
                }

                return navigateCommand;
            }
        }

        #endregion

        #region Properties

        public bool IsClosable
        {
            get
            {
                return this.dialogInformation.IsClosable;
            }
        }

        public string Title
        {
            get
            {
                return this.dialogInformation.Title;
            }
        }

        public string Instruction
        {
            get
            {
                return this.dialogInformation.Instruction;
            }
        }

        public string Content
        {
            get
            {
                return this.dialogInformation.Content;
            }
        }

        public object CustomContent
        {
            get
            {
                return this.dialogInformation.CustomContent;
            }
        }

        public string ContentHelpCaption
        {
            get
            {
                // Returns null when there is no help item; ContentHelpVisibility makes the same
                // null check, so the caption and the link are shown or hidden together.
                if (this.dialogInformation.ContentHelp != null)
                {
                    return this.dialogInformation.ContentHelp.Caption;
                }

                return null;
            }
        }

        public Uri ContentHelpUri
        {
            get
            {
                if (this.dialogInformation.ContentHelp != null)
                {
                    return this.dialogInformation.ContentHelp.Uri;
                }

                return null;
            }
        }

        public Uri IconUri
        {
            get
            {
                // Null for any icon value that GetUriForIcon does not list.
                return GetUriForIcon(this.dialogInformation.Icon);
            }
        }

        public BitmapImage Icon
        {
            get
            {
                // A new BitmapImage is built on every read. For DialogIcon.Warning the resource
                // name ends in Icons.DialogWarning.png.
                return GetImage(this.dialogInformation.Icon);
            }
        }
        
        public BitmapImage TaskArrowIcon
        {
            get
            {
                return this.taskArrowIcon;
            }
        }

        public IEnumerable<DialogOptionViewModel> Options
        {
            get
            {
                // Select is deferred, so each enumeration creates fresh DialogOptionViewModel
                // wrappers and each one receives ExclusiveOptions; any state held in a wrapper is
                // not kept from one enumeration to the next.
                return this.dialogInformation.Options.Select(option => new DialogOptionViewModel(option, this.dialogInformation.ExclusiveOptions));
            }
        }

        public IEnumerable<IDialogButtonItem> Buttons
        {
            get
            {
                return this.dialogInformation.Buttons;
            }
        }

        public string Footer
        {
            get
            {
                return this.dialogInformation.Footer;
            }
        }

        public string FooterHelpCaption
        {
            get
            {
                if (this.dialogInformation.FooterHelp != null)
                {
                    return this.dialogInformation.FooterHelp.Caption;
                }

                return null;
            }
        }

        public Uri FooterHelpUri
        {
            get
            {
                if (this.dialogInformation.FooterHelp != null)
                {
                    return this.dialogInformation.FooterHelp.Uri;
                }

                return null;
            }
        }

        #endregion

        #region Visibility Properties

        public bool ShowIcon
        {
            get
            {
                // True exactly when CustomContent is null, so the icon and custom content are
                // never shown together.
                return this.CustomContentVisibility == System.Windows.Visibility.Collapsed;
            }
        }


        public System.Windows.Visibility CustomContentVisibility
        {
            get
            {
                if (this.dialogInformation.CustomContent != null)
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility VistaButtonAreaVisibility
        {
            get
            {
                // Depends only on the Vista mode and shows the area even when there are no
                // buttons.
                if (this.dialogInformation.DisplayMode == DialogDisplayMode.Vista)
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility NormalButtonAreaVisibility
        {
            get
            {
                // Needs Default mode and at least one button; Count() enumerates Buttons on each
                // read. Any mode other than Vista or Default hides both button areas.
                if ((this.dialogInformation.DisplayMode == DialogDisplayMode.Default) && (this.Buttons.Count() > 0))
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility FooterVisibility
        {
            get
            {
                // An empty footer string is treated the same as null.
                if (!string.IsNullOrEmpty(this.dialogInformation.Footer))
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility FooterHelpVisibility
        {
            get
            {
                if (this.dialogInformation.FooterHelp != null)
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility ContentVisibility
        {
            get
            {
                if (!string.IsNullOrEmpty(this.dialogInformation.Content))
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        public System.Windows.Visibility ContentHelpVisibility
        {
            get
            {
                if (this.dialogInformation.ContentHelp != null)
                {
                    return System.Windows.Visibility.Visible;
                }

                return System.Windows.Visibility.Collapsed;
            }
        }

        #endregion

        public DialogButtonResult DialogResult
        {
            get
            {
                return this.dialogResult;
            }
        }
        
        /// <summary>
        /// Builds a fixed sample dialog: Information icon, two buttons, two options both captioned
        /// Option1, and help items with captions only.
        /// </summary>
        public DialogWindowViewModel()
        {
            var information = new DialogInformation()
                                     {
                                         Icon = DialogIcon.Information,
                                         Title = "Title",
                                         Content = "Content",
                                         ContentHelp = new DialogHelpItem()
                                                       {
                                                           Caption = "Help"
                                                       },
                                         Instruction = "Instruction",
                                         Footer = "Footer",
                                         FooterHelp = new DialogHelpItem()
                                                       {
                                                           Caption = "Help"
                                                       },

                                     };

            information.AddButtonItem(new DialogButtonItem()
                               {
                                   Caption = "Ok",
                               });

            information.AddButtonItem(new DialogButtonItem()
                                {
                                    Caption = "Cancel"
                                });

            information.AddOptionItem(new DialogOptionItem()
                                {
                                    Caption = "Option1"
                                });

            information.AddOptionItem(new DialogOptionItem()
                                {
                                    Caption = "Option1"
                                });

            this.dialogInformation = information;

            // Both constructors load TaskArrowIcon.
            this.taskArrowIcon = DialogWindowViewModel.GetImage("TaskArrow");
        }

        /// <summary>
        /// The information is stored as given; every property dereferences it, so it must not be
        /// null.
        /// </summary>
        public DialogWindowViewModel(IDialogInformation dialogInformation)
        {
            this.dialogInformation = dialogInformation;
            this.taskArrowIcon = DialogWindowViewModel.GetImage("TaskArrow");
        }

        #region Methods

        private static void Navigate(Uri uri)
        {
            if (uri != null)
            { 
                // AbsoluteUri throws InvalidOperationException for a relative Uri. UseShellExecute
                // lets the operating system open the URI with its default handler, such as a
                // browser for an http link.
                Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            }
        }

        private void CloseExecute(IDialogButtonItem item)
        {
            // A null item, for example when the command is executed without a parameter, maps to
            // Cancel; otherwise the button's own Result is used.
            this.dialogResult = item == null ? DialogButtonResult.Cancel : item.Result;

            // Copying the delegate to a local first means a handler removed between the null check
            // and the call cannot cause a null invocation.
            var requestClose = this.RequestClose;
            if (requestClose != null)
            {
                requestClose(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Maps the five listed icons to relative bmp URIs under IconsPath and returns null for any
        /// other value.
        /// </summary>
        private static Uri GetUriForIcon(DialogIcon icon)
        {
            Uri iconUri = null;

            switch (icon)
            {
                case DialogIcon.Information:
                    iconUri = new Uri(IconsPath + "DialogInformation.bmp", UriKind.Relative);
                    break;

                case DialogIcon.Question:
                    iconUri = new Uri(IconsPath + "DialogQuestion.bmp", UriKind.Relative);
                    break;

                case DialogIcon.Stop:
                    iconUri = new Uri(IconsPath + "DialogStop.bmp", UriKind.Relative);
                    break;

                case DialogIcon.Warning:
                    iconUri = new Uri(IconsPath + "DialogWarning.bmp", UriKind.Relative);
                    break;

                case DialogIcon.Shield:
                    iconUri = new Uri(IconsPath + "DialogShield.bmp", UriKind.Relative);
                    break;
            }

            return iconUri;
        }

        private static BitmapImage GetImage(DialogIcon icon)
        {
            // The enum name becomes part of the resource name, so renaming an enum member requires
            // renaming the embedded file to match.
            return DialogWindowViewModel.GetImage(icon.ToString());
        }

        /// <summary>
        /// The resource name is the fixed prefix plus icon plus .png; for TaskArrow it ends in
        /// Icons.DialogTaskArrow.png.
        /// </summary>
        private static BitmapImage GetImage(string icon)
        {
            var image = new BitmapImage();
            image.BeginInit();

            // StreamSource has to be set between BeginInit and EndInit; EndInit then loads the
            // image from that stream.
            image.StreamSource = Assembly.GetAssembly(typeof(DialogWindowViewModel)).GetManifestResourceStream("JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.Resources.Icons.Dialog" + icon + ".png");
            image.EndInit();

            // Freeze makes the image immutable so it can be shared across threads; checking
            // CanFreeze first avoids the exception Freeze throws when freezing is not possible.
            if (image.CanFreeze)
            {
                image.Freeze();    
            }

            return image;
        }

        #endregion
    }
}
