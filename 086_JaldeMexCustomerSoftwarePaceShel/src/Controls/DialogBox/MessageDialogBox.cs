using System;
using System.Windows;
using System.Windows.Documents;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.Resources;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// Used to show consistent MessageBox dialogs using the corporate standard look.
    /// </summary>
    /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox()</admtemplate>
    public static class MessageDialogBox
    {
        /// <summary>
        /// Occurs when a dialog box is shown.
        /// </summary>
        public static event EventHandler DialogBoxOpening;

        /// <summary>
        /// Occurs when a dialog box is closed.
        /// </summary>
        public static event EventHandler DialogBoxClosed;

        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox.ShowDialog(String,String,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons)</admtemplate>
        /// <param name="title">The title to be displayed in the dialog box.</param>
        /// <param name="instruction">The instructions text to be displayed in the dialog box.</param>
        /// <param name="icon">The <see cref="DialogIcon"/> enumeration of the icon to be shown in the dialog box.</param>
        /// <param name="buttons">The <see cref="DialogButtons"/> enumeration value of the buttons to be displayed at the bottom of the dialog box.</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(string title, string instruction, DialogIcon icon, DialogButtons buttons)
        {
            // Passes no content, and the overload it calls raises both the opening and closed
            // events.
            return ShowDialog(title, instruction, null, icon, buttons);
        }

        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox.ShowDialog(String,String,String,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons)</admtemplate>
        /// <param name="title">The title to be displayed in the dialog box.</param>
        /// <param name="instruction">The instructions text to be displayed in the dialog box.</param>
        /// <param name="content">The contents of the dialog box.</param>
        /// <param name="icon">The <see cref="DialogIcon"/> enumeration of the icon to be shown in the dialog box.</param>
        /// <param name="buttons">The <see cref="DialogButtons"/> enumeration value of the buttons to be displayed at the bottom of the dialog box.</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(string title, string instruction, string content, DialogIcon icon, DialogButtons buttons)
        {
            // Both notify flags default to true, so DialogBoxOpening and DialogBoxClosed are
            // raised for this overload.
            return ShowDialog(title, instruction, content, icon, buttons, true, true);
        }
        
        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox.ShowDialog(String,String,String,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons)</admtemplate>
        /// <param name="title">The title to be displayed in the dialog box.</param>
        /// <param name="instruction">The instructions text to be displayed in the dialog box.</param>
        /// <param name="content">The contents of the dialog box.</param>
        /// <param name="icon">The <see cref="DialogIcon"/> enumeration of the icon to be shown in the dialog box.</param>
        /// <param name="buttons">The <see cref="DialogButtons"/> enumeration value of the buttons to be displayed at the bottom of the dialog box.</param>
        /// <param name="notifyOpen"><c>true</c> to notify when the dialog box opens; <c>false</c> otherwise.</param>
        /// <param name="notifyClose"><c>true</c> to notify when the dialog box closes; <c>false</c> otherwise.</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(
            string title,
            string instruction,
            string content,
            DialogIcon icon,
            DialogButtons buttons,
            bool notifyOpen,
            bool notifyClose)
        {
            // The owner is always the running application's main window, so this throws when there
            // is no Application or its MainWindow has not been set yet.
            if (Application.Current == null)
            {
                throw new InvalidOperationException("Cannot show a dialog box when the Application is undefined");
            }

            if (Application.Current.MainWindow == null)
            {
                throw new InvalidOperationException("Cannot show a dialog box when the MainWindow is undefined");
            }

            return ShowDialog(Application.Current.MainWindow, title, instruction, content, icon, buttons, notifyOpen, notifyClose);
        }

        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox.ShowDialog(JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.IDialogInformation)</admtemplate>
        /// <param name="dialogInformation">The Dialog properties</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(IDialogInformation dialogInformation)
        {
            // Same owner rule as the overloads without a window: an Application and its MainWindow
            // must both exist.
            if (Application.Current == null)
            {
                throw new InvalidOperationException("Cannot show a dialog box when the Application is undefined");
            }

            if (Application.Current.MainWindow == null)
            {
                throw new InvalidOperationException("Cannot show a dialog box when the MainWindow is undefined");
            }

            return ShowDialog(Application.Current.MainWindow, dialogInformation);
        }

        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <param name="windowOwner">The <see cref="Window"/> to be used as the dialog's window owner.</param>
        /// <param name="title">The title to be displayed in the dialog box.</param>
        /// <param name="instruction">The instructions text to be displayed in the dialog box.</param>
        /// <param name="icon">The <see cref="DialogIcon"/> enumeration of the icon to be shown in the dialog box.</param>
        /// <param name="buttons">The <see cref="DialogButtons"/> enumeration value of the buttons to be displayed at the bottom of the dialog box.</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(
            Window windowOwner,
            string title,
            string instruction,
            DialogIcon icon,
            DialogButtons buttons)
        {
            // Content is null and both events are raised.
            return ShowDialog(windowOwner, title, instruction, null, icon, buttons, true, true);
        }

        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox.ShowDialog(System.Windows.Window,System.String,System.String,System.String,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogButtons)</admtemplate>
        /// <param name="windowOwner">The <see cref="Window"/> to be used as the dialog's window owner.</param>
        /// <param name="title">The title to be displayed in the dialog box.</param>
        /// <param name="instruction">The instructions text to be displayed in the dialog box.</param>
        /// <param name="content">The contents of the dialog box.</param>
        /// <param name="icon">The <see cref="DialogIcon"/> enumeration of the icon to be shown in the dialog box.</param>
        /// <param name="buttons">The <see cref="DialogButtons"/> enumeration value of the buttons to be displayed at the bottom of the dialog box.</param>
        /// <param name="notifyOpen"><c>true</c> to notify when the dialog box opens; <c>false</c> otherwise.</param>
        /// <param name="notifyClose"><c>true</c> to notify when the dialog box closes; <c>false</c> otherwise.</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(
            Window windowOwner,
            string title,
            string instruction,
            string content,
            DialogIcon icon,
            DialogButtons buttons,
            bool notifyOpen,
            bool notifyClose)
        {
            // The notify flags travel on the information object, and the window-owner overload
            // reads them from there when deciding whether to raise the events.
            DialogInformation dialogInformation = new DialogInformation
            {
                Title = title,
                Instruction = instruction,
                Content = content,
                Icon = icon,
                NotifyOpen = notifyOpen,
                NotifyClose = notifyClose
            };

            // Each set adds its buttons in the order listed, pairing each caption from
            // DialogBoxResources with the result it returns. A value with no case here adds no
            // buttons, and the dialog is still shown.
            switch (buttons)
            {
                case DialogButtons.Ok:
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnOk,
                        Result = DialogButtonResult.Ok
                    });
                    break;

                case DialogButtons.OkCancel:
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnOk,
                        Result = DialogButtonResult.Ok
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnCancel,
                        Result = DialogButtonResult.Cancel
                    });
                    break;

                case DialogButtons.YesNo:
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnYes,
                        Result = DialogButtonResult.Yes
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnNo,
                        Result = DialogButtonResult.No
                    });
                    break;

                case DialogButtons.YesNoCancel:
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnYes,
                        Result = DialogButtonResult.Yes
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnNo,
                        Result = DialogButtonResult.No
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnCancel,
                        Result = DialogButtonResult.Cancel
                    });
                    break;

                // Five buttons, in this order: Yes, Yes to all, No, No to all, Cancel.
                case DialogButtons.YesNoToAllCancel:
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnYes,
                        Result = DialogButtonResult.Yes
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnYesToAll,
                        Result = DialogButtonResult.YesToAll
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnNo,
                        Result = DialogButtonResult.No
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnNoToAll,
                        Result = DialogButtonResult.NoToAll
                    });
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnCancel,
                        Result = DialogButtonResult.Cancel
                    });
                    break;

                case DialogButtons.Close:
                    dialogInformation.AddButtonItem(new DialogButtonItem
                    {
                        Caption = DialogBoxResources.btnClose,
                        Result = DialogButtonResult.Close
                    });
                    break;
            }

            return ShowDialog(windowOwner, dialogInformation);
        }

        /// <summary>
        /// Shows a dialog box with the specified title, instructions, icons and buttons to the user.
        /// </summary>
        /// <admtemplate>CustomerSoftware\Pace\ShellToolKit\Controls\DialogBox\MessageDialogBox.ShowDialog(System.Windows.Window,JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.IDialogInformation)</admtemplate>
        /// <param name="windowOwner">The <see cref="Window"/> to be used as the dialog's window owner.</param>
        /// <param name="dialogInformation">The Dialog properties</param>
        /// <returns>The value of the <see cref="DialogButtonResult"/> enumeration.</returns>
        public static DialogButtonResult ShowDialog(Window windowOwner, IDialogInformation dialogInformation)
        {
            // Arguments are checked before anything is added to the owner, so a rejected call
            // leaves the owner unshaded.
            if (dialogInformation == null)
            {
                throw new ArgumentNullException("dialogInformation");
            }

            if (windowOwner == null)
            {
                throw new ArgumentNullException("windowOwner");
            }

            AdornerLayer adornerLayer = null;
            DialogAdorner adorner = null;

            DialogWindow dialogWindow;
            // Only an active owner is shaded and set as the dialog's owner. Otherwise the dialog
            // has no owner, so it is made topmost and centered on the screen rather than on the
            // owner.
            if (windowOwner.IsActive)
            {
                // The owner's Content must be a FrameworkElement with an adorner layer above it in
                // the visual tree; any other content fails this cast.
                FrameworkElement frameworkElement = (FrameworkElement)windowOwner.Content;
                adornerLayer = AdornerLayer.GetAdornerLayer(frameworkElement);
                adorner = new DialogAdorner(frameworkElement);
                // The adorner stays on the owner for as long as the modal dialog is open.
                adornerLayer.Add(adorner);
                dialogWindow = new DialogWindow(windowOwner, dialogInformation);
            }
            else
            {
                dialogWindow = new DialogWindow(dialogInformation)
                {
                    Topmost = true,
                    WindowStartupLocation = WindowStartupLocation.CenterScreen
                };
            }

            // Raised before ShowDialog blocks, with the dialog window as sender, so handlers run
            // before the dialog appears. It is skipped when NotifyOpen is false or nobody has
            // subscribed.
            if (DialogBoxOpening != null && dialogInformation.NotifyOpen)
            {
                DialogBoxOpening(dialogWindow, EventArgs.Empty);
            }

            // Blocks until the user closes the dialog.
            dialogWindow.ShowDialog();

            // adorner is non-null only when the owner was active, which is also the only case in
            // which adornerLayer was assigned.
            if (adorner != null)
            {
                adornerLayer.Remove(adorner);
            }

            // Raised after the shading is removed, with the same window as sender. It is skipped
            // when NotifyClose is false.
            if (DialogBoxClosed != null && dialogInformation.NotifyClose)
            {
                DialogBoxClosed(dialogWindow, EventArgs.Empty);
            }

            // Read only after the window has closed.
            return dialogWindow.Result;
        }
    }
}
