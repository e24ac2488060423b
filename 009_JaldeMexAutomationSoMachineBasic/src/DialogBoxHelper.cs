using System;
using System.Windows;
using System.Windows.Markup;
using JaldeMex.BrandIdentity.Windows;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonControls
{
    /// <summary>
    /// Class used to help build and display a messageBox.
    /// 
    /// </summary>
    public static class DialogBoxHelper
    {
        /// <summary> This method displays a confirmation dialog asking question of users </summary>
        public static QuestionResponses Ask(string message, string title, QuestionResponses possibleResponses, IInputElement attachedView)
        {
            // The message is passed as the caption, and the dialog body is an empty string.
            return DialogBoxHelper.Ask(string.Empty, title, message, possibleResponses, attachedView);
        }

        /// <summary>
        /// Build and show a dialog to ask the user a question.
        /// </summary>
        /// <param name="message">Message displayed into the dialog.</param>
        /// <param name="title">Title of the dialog.</param>
        /// <param name="caption">Caption of the dialog.</param>
        /// <param name="possibleResponses">Responses the user can select for the dialog.</param>
        /// <returns>The user choice.</returns>
        public static QuestionResponses Ask(string message, string title, string caption, QuestionResponses possibleResponses, IInputElement attachedView)
        {
            // The cast to object routes the call to the private overload instead of back to this
            // public overload.
            return DialogBoxHelper.Ask((object)message, title, caption, possibleResponses, attachedView);
        }

        /// <summary> This method displays a confirmation dialog asking question of users </summary>
        public static QuestionResponses Ask(UIElement userControl, string title, QuestionResponses possibleResponses, IInputElement attachedView)
        {
            return DialogBoxHelper.Ask(userControl, title, string.Empty, possibleResponses, attachedView);
        }

        /// <summary>
        /// Build and show a dialog to ask the user a question.
        /// </summary>
        /// <param name="userControl">The custom user control to display.</param>
        /// <param name="title">Title of the dialog.</param>
        /// <param name="possibleResponses">Responses the user can select for the dialog.</param>
        /// <returns>The user choice.</returns>
        public static QuestionResponses Ask(UIElement userControl, string title, string caption, QuestionResponses possibleResponses, IInputElement attachedView)
        {
            // The cast to object selects the private overload, so strings and controls share one
            // path.
            return DialogBoxHelper.Ask((object)userControl, title, caption, possibleResponses, attachedView);
        }

        /// <summary>
        /// Build and show a dialog to ask the user a question.
        /// </summary>
        /// <param name="content">Object displayed into the dialog.</param>
        /// <param name="title">Title of the dialog.</param>
        /// <param name="caption">Caption of the dialog.</param>
        /// <param name="possibleResponses">Responses the user can select for the dialog.</param>
        /// <returns>The user choice.</returns>
        private static QuestionResponses Ask(object content, string title, string caption, QuestionResponses possibleResponses, IInputElement attachedView)
        {
            // Questions always use the Question image, whatever else the caller passes.
            return DialogBoxHelper.Dialog(content, title, caption, InformationLevel.Question, possibleResponses, attachedView);
        }

        /// <summary> This method displays a information dialog </summary>
        public static void Display(string message, string title, InformationLevel level)
        {
            // As in Ask, the message becomes the caption and the body is empty.
            DialogBoxHelper.Display(string.Empty, title, message, level);
        }

        /// <summary>
        /// Build and show a dialog to display informative message.
        /// </summary>
        /// <param name="message">Message displayed into the dialog.</param>
        /// <param name="title">Title of the dialog.</param>
        /// <param name="caption">Caption of the dialog.</param>
        /// <param name="level">Level of information.</param>
        public static void Display(string message, string title, string caption, InformationLevel level)
        {
            // The cast to object selects the private overload and avoids recursion into this one.
            DialogBoxHelper.Display((object)message, title, caption, level);
        }

        /// <summary> This method displays a information dialog </summary>
        public static void Display(UIElement userControl, string title, InformationLevel level)
        {
            DialogBoxHelper.Display(userControl, title, string.Empty, level);
        }

        /// <summary>
        /// Build and show a dialog to display informative message.
        /// </summary>
        /// <param name="userControl">The custom user control to display.</param>
        /// <param name="title">Title of the dialog.</param>
        /// <param name="caption">Caption of the dialog.</param>
        /// <param name="level">Level of information.</param>
        public static void Display(UIElement userControl, string title, string caption, InformationLevel level)
        {
            // The cast to object selects the private overload rather than this public one.
            DialogBoxHelper.Display((object)userControl, title, caption, level);
        }

        /// <summary>
        /// Build and show a dialog to display informative message.
        /// </summary>
        /// <param name="content">Object displayed into the dialog.</param>
        /// <param name="title">Title of the dialog.</param>
        /// <param name="caption">Caption of the dialog.</param>
        /// <param name="level">Level of information.</param>
        private static void Display(object content, string title, string caption, InformationLevel level)
        {
            // Information dialogs always show only an Ok button and move no focus afterwards. The
            // returned response is discarded.
            DialogBoxHelper.Dialog(content, title, caption, level, QuestionResponses.Ok, null);
        }

        /// <summary>
        /// Build and show a dialog.
        /// </summary>
        /// <param name="content">Object displayed into the dialog</param>
        private static QuestionResponses Dialog(object content, string title, string caption, InformationLevel level, QuestionResponses possibleResponses, IInputElement attachedView)
        {
            MessageDialogImage image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.Information;
            // Any level not listed here keeps the Information image. Error uses the same Warning
            // image as Warning.
            switch (level)
            {
                case InformationLevel.Information: image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.Information; break;
                case InformationLevel.Warning: image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.Warning; break;
                case InformationLevel.Error: image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.Warning; break;
                case InformationLevel.Denied: image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.Forbidden; break;
                case InformationLevel.None: image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.None; break;
                case InformationLevel.Question: image = JaldeMex.BrandIdentity.Windows.MessageDialogImage.Question; break;
            }

            MessageDialogButtonGroup buttonGroup = MessageDialogButtonGroup.Ok;
            MessageDialogResult defaultButton = MessageDialogResult.Cancel;
            // Only the answer bits chosen by MaskAnswer select the button group. Extra flags such
            // as SetOkByDefault are ignored here and handled separately below. If the masked value
            // matches no case, the Ok group is kept, with Cancel as the default button.
            switch (possibleResponses & QuestionResponses.MaskAnswer)
            {
                case QuestionResponses.Ok:              buttonGroup = MessageDialogButtonGroup.Ok;          defaultButton = MessageDialogResult.Ok; break;
                case QuestionResponses.OkCancel:        buttonGroup = MessageDialogButtonGroup.OkCancel;    defaultButton = MessageDialogResult.Cancel; break;
                case QuestionResponses.YesNo:           buttonGroup = MessageDialogButtonGroup.YesNo;       defaultButton = MessageDialogResult.No; break;
                case QuestionResponses.YesNoCancel:     buttonGroup = MessageDialogButtonGroup.YesNoCancel; defaultButton = MessageDialogResult.Cancel; break;
            }

            // This check runs after the button-group switch, so the flag overrides whatever
            // default that switch chose. It applies even to YesNo groups, where no Ok button is
            // shown.
            if (possibleResponses.HasFlag(QuestionResponses.SetOkByDefault))
            {
                defaultButton = MessageDialogResult.Ok;
            }
            
            //Launch a dialog
            DialogWindow dialog = new DialogWindow() { Title = title ?? string.Empty, Caption = caption, Message = content, ButtonGroup = buttonGroup, DefaultButton = defaultButton, Image = image, Owner = Application.Current.MainWindow };
            // ShowDialog blocks until the window closes, so the result switch below always reads
            // the user's final choice. The window is owned by Application.Current.MainWindow,
            // which keeps it modal over and centred on the main window.
            dialog.ShowDialog();

            //Change focus after the dialog close to allow binding on lostfocus
            if (attachedView != null)
            {
                attachedView.Focus();
            }

            //Convert the dialog result into a response
            switch (dialog.Result)
            {
                case MessageDialogResult.Ok:
                    // An Ok result only counts when the Ok or OkCancel group was shown. For a
                    // YesNo group the same result falls through to Cancel.
                    if (buttonGroup == MessageDialogButtonGroup.Ok || buttonGroup == MessageDialogButtonGroup.OkCancel)
                        return QuestionResponses.Ok;
                    break;
                case MessageDialogResult.Yes:
                    if (buttonGroup == MessageDialogButtonGroup.YesNo || buttonGroup == MessageDialogButtonGroup.YesNoCancel)
                        return QuestionResponses.Ok;
                    break;
                case MessageDialogResult.No:
                    if (buttonGroup == MessageDialogButtonGroup.YesNo || buttonGroup == MessageDialogButtonGroup.YesNoCancel)
                        return QuestionResponses.No;
                    break;
                // Any other result becomes Cancel. This covers Cancel itself and also a window
                // closed without any button being pressed.
                default:
                    return QuestionResponses.Cancel;
            }

            // This is reached when the result does not match the shown button group, for example
            // No reported for an OkCancel group. Such mismatches are treated as Cancel.
            return QuestionResponses.Cancel;
        }

        /// <summary>
        /// This helper function will handle the instant where you need to exit the dialog box
        /// It is not a nice approach we know but it is a easy way to handle the Result of the DialogWindow, only accessible with the instance.
        /// This won't work with simple modeless message box as the helper function will enclosed the dialog in modal mode by design.
        /// </summary>
        /// <param name="sender">The instance of the modeless window launching the function</param>
        public static void TryToQuit(object sender)
        {
            // The top-level element is used so that a control nested inside a dialog's content can
            // still reach the enclosing DialogWindow. When the sender is not a FrameworkElement,
            // the cast gives null and nothing happens.
            var currentElement = FrameworkHelper.GetTopLevelElement(sender as FrameworkElement);
            // We retrieve the top level where ShowDialog was called and check if it's a Dialog
            // We use TopLevelElement for the case where we the object who call TryToQuit is host by another dialog object
            if (currentElement != null && currentElement as DialogWindow != null)
            {
                var dialogCoreResult = currentElement as DialogWindow;

                // We need to specify a value for the result otherwise we will have the value NONE set by default
                dialogCoreResult.Result = MessageDialogResult.Ok;
                // Setting DialogResult only works on a window shown with ShowDialog. It ends the
                // modal loop that Dialog is waiting in.
                dialogCoreResult.DialogResult = true; // Set DialogResult to true to say dialog is done and have a result
            }
        }
    }
}
