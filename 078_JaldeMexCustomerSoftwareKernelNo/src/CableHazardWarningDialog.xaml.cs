using System;
using System.Windows;
using System.Windows.Controls;

namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// Interaction logic for CableHazardWarningDialog.xaml
    /// </summary>
    public partial class CableHazardWarningDialog : UserControl
    {
        /// <summary>
        /// Stays false until OK is clicked, so closing by any other route reports not understood.
        /// </summary>
        private bool _IsUserUnderstood;

        /// <summary>
        /// Gets a value indicating whether this instance is user understood.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is user understood; otherwise, <c>false</c>.
        /// </value>
        public bool IsUserUnderstood
        {
            get
            {
                return _IsUserUnderstood;
            }
        }

        /// <summary>
        /// Gets or sets the close requested.
        /// </summary>
        /// <value>The close requested.</value>
        public EventHandler CloseRequested { get; internal set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="CableHazardWarningDialog"/> class.
        /// </summary>
        /// <param name="noticeText">The notice text.</param>
        /// <param name="headerText">The header text.</param>
        /// <param name="textContent1">The text content1.</param>
        /// <param name="textContent2">The text content2.</param>
        /// <param name="footerText">The footer text.</param>
        /// <param name="cancelText">The cancel text.</param>
        /// <param name="okText">The ok text.</param>
        public CableHazardWarningDialog(string noticeText, string headerText, string textContent1,
            string textContent2, string footerText, string cancelText, string okText)
        {
            // The named text blocks and buttons exist only after InitializeComponent, so it must
            // run before the assignments.
            this.InitializeComponent();
            txtNotice.Text = noticeText;
            txtHeadder.Text = headerText;
            txtContent1.Text = textContent1;
            txtContent2.Text = textContent2;
            txtFooterContent.Text = footerText;
            btnCancel.Content = cancelText;
            btnOkButton.Content = okText;
        }

        /// <summary>
        /// Handles the Click event of the OkButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void OkButton_Click(object sender, RoutedEventArgs e)
        {
            _IsUserUnderstood = true;
            // CloseRequested must be set before a click; with no handler Invoke throws a
            // NullReferenceException. The flag is set first so the owner reads the answer after
            // closing.
            CloseRequested.Invoke(sender, e);
        }

        /// <summary>
        /// Handles the Click event of the CancelButton control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            _IsUserUnderstood = false;
            // Cancel explicitly resets the flag, so a later Cancel overrides an earlier OK.
            CloseRequested.Invoke(sender, e);
        }
    }
}
