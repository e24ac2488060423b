using System;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using System.Windows;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services
{
    /// <summary>
    /// Represents the default implementation <see cref="IMessageService"/>.
    /// </summary>
    public class MessageService : IMessageService
    {
        #region IMessageService Member

        /// <summary>
        /// Occurs when a message dialog box is opening.
        /// </summary>
        public event EventHandler MessageDialogBoxOpening;
        
        /// <summary>
        /// Raises the <see cref="MessageDialogBoxOpening"/> event.
        /// </summary>
        protected void OnMessageDialogBoxOpening(EventArgs e)
        {
            // The relays pass on whatever arguments MessageDialogBox raised with, so a null there
            // throws here, inside the dialog box's own event.
            if (e == null)
                throw new ArgumentNullException("e");
            
            // Raising the event with no subscriber would throw NullReferenceException.
            if( MessageDialogBoxOpening != null )
                MessageDialogBoxOpening(this, e);
        }

        /// <summary>
        /// Occurs when a message dialog box is closed.
        /// </summary>
        public event EventHandler MessageDialogBoxClosed;

        /// <summary>
        /// Raises the <see cref="MessageDialogBoxClosed"/> event.
        /// </summary>
        protected void OnMessageDialogBoxClosed(EventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");

            if (MessageDialogBoxClosed != null)
                MessageDialogBoxClosed(this, e);
        }

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="MessageService"/> class.
        /// </summary>
        public MessageService()
        {
            // These events are static, so every MessageService instance relays every message
            // dialog box, whichever service showed it. The static events also keep this instance
            // referenced, and the shown code never removes these handlers.
            MessageDialogBox.DialogBoxOpening += new EventHandler(MessageDialogBox_DialogBoxOpening);
            MessageDialogBox.DialogBoxClosed += new EventHandler(MessageDialogBox_DialogBoxClosed);
        }

        /// <summary>
        /// The dialog box's sender is replaced by this service, while the event arguments pass
        /// through unchanged.
        /// </summary>
        private void MessageDialogBox_DialogBoxClosed(object sender, EventArgs e)
        {
            OnMessageDialogBoxClosed(e);
        }

        private void MessageDialogBox_DialogBoxOpening(object sender, EventArgs e)
        {
            OnMessageDialogBoxOpening(e);
        }

        #region IMessageService Members

        /// <summary>
        /// Shows a <see cref="T:Controls.DialogBox.MessageDialogBox"/> with the provided settings
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="instruction">The instruction.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="buttons">The buttons to show.</param>
        /// <returns>
        /// The <see cref="T:Controls.DialogBox.MessageDialogBox"/> instance that has been created.
        /// </returns>
        public DialogButtonResult ShowDialog(string title, string instruction, JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon icon, DialogButtons buttons)
        {
            // Each overload forwards its arguments unchanged to the matching static
            // MessageDialogBox.ShowDialog and returns that call's button result.
            return MessageDialogBox.ShowDialog(title, instruction, icon, buttons);
        }

        /// <summary>
        /// Shows a <see cref="T:Controls.DialogBox.MessageDialogBox"/> with the provided settings
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="instruction">The instruction.</param>
        /// <param name="content">The content.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="buttons">The buttons to show.</param>
        /// <returns>
        /// The <see cref="T:Controls.DialogBox.MessageDialogBox"/> instance that has been created.
        /// </returns>
        public DialogButtonResult ShowDialog(string title, string instruction, string content, JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon icon, DialogButtons buttons)
        {
            return MessageDialogBox.ShowDialog(title, instruction, content, icon, buttons);
        }

        /// <summary>
        /// Shows a <see cref="T:Controls.DialogBox.MessageDialogBox"/> with the provided settings.
        /// </summary>
        /// <param name="dialogInformation">The dialog information.</param>
        /// <returns>
        /// The <see cref="T:Controls.DialogBox.MessageDialogBox"/> instance that has been created.
        /// </returns>
        public DialogButtonResult ShowDialog(IDialogInformation dialogInformation)
        {
            return MessageDialogBox.ShowDialog(dialogInformation);
        }

        /// <summary>
        /// Shows a <see cref="T:Controls.DialogBox.MessageDialogBox"/> with the provided settings.
        /// </summary>
        /// <param name="windowOwner">The owner of this dialog box.</param>
        /// <param name="title">The title.</param>
        /// <param name="instruction">The instruction.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="buttons">The buttons to show.</param>
        /// <returns>
        /// The <see cref="MessageDialogBox"/> instance that has been created.
        /// </returns>
        public DialogButtonResult ShowDialog(Window windowOwner, 
            string title, string instruction, 
            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon icon, 
            DialogButtons buttons)
        {
            return MessageDialogBox.ShowDialog(windowOwner, title, instruction, icon, buttons);
        }

        /// <summary>
        /// Shows a <see cref="T:Controls.DialogBox.MessageDialogBox"/> with the provided settings.
        /// </summary>
        /// <param name="windowOwner">The owner of this dialog box.</param>
        /// <param name="title">The title.</param>
        /// <param name="instruction">The instruction.</param>
        /// <param name="content">The content.</param>
        /// <param name="icon">The icon.</param>
        /// <param name="buttons">The buttons to show.</param>
        /// <returns>
        /// The <see cref="T:Controls.DialogBox.MessageDialogBox"/> instance that has been created.
        /// </returns>
        public DialogButtonResult ShowDialog(Window windowOwner, 
            string title, string instruction, string content, 
            JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogIcon icon, 
            DialogButtons buttons)
        {
            // Unlike the other overloads, this one passes two extra arguments, both fixed to true.
            return MessageDialogBox.ShowDialog(windowOwner, title, instruction, content, 
                icon, buttons, true, true);
        }

        /// <summary>
        /// Shows a <see cref="T:Controls.DialogBox.MessageDialogBox"/> with the provided settings.
        /// </summary>
        /// <param name="windowOwner">The owner of this dialog box.</param>
        /// <param name="dialogInformation">The dialog information.</param>
        /// <returns>
        /// The <see cref="T:Controls.DialogBox.MessageDialogBox"/> instance that has been created.
        /// </returns>
        public DialogButtonResult ShowDialog(Window windowOwner, IDialogInformation dialogInformation)
        {
            return MessageDialogBox.ShowDialog(windowOwner, dialogInformation);
        }
        #endregion
    }
}
