namespace JaldeMex.CustomerSoftware.Kernel.Notifying.CableHazardWarning
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;

    /// <summary>
    /// Cable hazard warning confirmation dialog Window.
    /// </summary>
    public class CableHazardWarningWindow
    {
        #region Fields

        private DialogWindow _cableHazardDetailsWindow;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="CableHazardWarningWindow" /> class.
        /// </summary>
        public CableHazardWarningWindow()
        {
        }

        /// <summary>
        /// Handles the CloseRequested event of the cableHazardWarningDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void cableHazardWarningDialog_CloseRequested(object sender, EventArgs e)
        {
            // Both OK and Cancel land here, so either closes the window.
            ClosecableHazardWarningWindow();
        }

        /// <summary>
        /// Closes the cable hazard warning window.
        /// </summary>
        private void ClosecableHazardWarningWindow()
        {
            if (_cableHazardDetailsWindow != null)
            {
                _cableHazardDetailsWindow.Close();
            }
        }

        /// <summary>
        /// Gets the dialog information.
        /// </summary>
        /// <param name="exportList">The export list.</param>
        /// <returns></returns>
        private static JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogInformation GetDialogInformation(object exportList)
        {
            // The dialog control is passed as custom content; title is filled in afterwards by the
            // caller.
            DialogInformation dialogInfo = new JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox.DialogInformation()
            {
                Title = string.Empty,
                Content = null,
                Instruction = null,
                ExclusiveOptions = false,
                CustomContent = exportList
            };

            return dialogInfo;
        }

        /// <summary>
        /// Shows the message.
        /// </summary>
        /// <param name="notice">The notice.</param>
        /// <param name="header">The header.</param>
        /// <param name="content1">The content1.</param>
        /// <param name="content2">The content2.</param>
        /// <param name="footer">The footer.</param>
        /// <param name="cancel">The cancel.</param>
        /// <param name="ok">The ok.</param>
        /// <param name="titleText">The title text.</param>
        /// <returns></returns>
        public bool ShowMessage(string notice, string header, string content1,
            string content2, string footer, string cancel, string ok, string titleText)
        {
            CableHazardWarningDialog cableHazardWarningDialog = new CableHazardWarningDialog(notice, header, content1, content2, footer, cancel, ok);
            // Subscribed before showing so the buttons can close the modal window.
            cableHazardWarningDialog.CloseRequested += this.cableHazardWarningDialog_CloseRequested;
            DialogInformation cableHazardDetailsWindowInfo = GetDialogInformation(cableHazardWarningDialog);
            cableHazardDetailsWindowInfo.Title = titleText;
            // Stored in a field so the close handler can reach it; each call replaces the previous
            // window.
            _cableHazardDetailsWindow = new DialogWindow(Application.Current.MainWindow, cableHazardDetailsWindowInfo);
            // Blocks until the window closes, so the answer read below is final.
            _cableHazardDetailsWindow.ShowDialog();

            // False when closed any way other than OK.
            return cableHazardWarningDialog.IsUserUnderstood;
        }
    }
}
