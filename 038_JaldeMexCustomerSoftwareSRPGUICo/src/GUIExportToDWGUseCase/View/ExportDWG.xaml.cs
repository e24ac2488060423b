using System;
using System.Windows;
using System.Windows.Controls;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.ViewModel;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.View
{
    /// <summary>
    /// Interaction logic for ExportDWG.xaml
    /// </summary>
    public partial class ExportDWG : UserControl
    {
        #region Fields

        #region Public

        /// <summary>
        /// Occurs when Export is request
        /// </summary>
        public event EventHandler<ExportEventArguments> ExportRequested;


        /// <summary>
        /// Occurs when Close is request
        /// </summary>
        public event EventHandler CloseRequested;

        #endregion

        #endregion

        public ExportDWG()
        {
            InitializeComponent();
            // Focus is requested on Loaded rather than in the constructor because the text box
            // cannot take keyboard focus before the control is in the visual tree.
            this.Loaded += new RoutedEventHandler(ExportDWG_Loaded);
        }

        /// <summary>
        /// Give focus to the first textbox
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ExportDWG_Loaded(object sender, RoutedEventArgs e)
        {
            firstName_txtbox.Focus();
        }


        private void ExportButton_Click(object sender, RoutedEventArgs e)
        {
            // Throw an export event, passing the ExportToDWGViewModel
            if (this.ExportRequested != null)
            {
                // When DataContext is not an ExportToDWGViewModel, the event still fires, but with
                // null ExportData, so handlers must check for it.
                this.ExportRequested(this, new ExportEventArguments(this.DataContext as ExportToDWGViewModel));
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            if (this.CloseRequested != null)
            {
                // Handlers receive null rather than EventArgs.Empty and must not dereference the
                // event arguments.
                this.CloseRequested(this, null);
            }
        }

        /// <summary>
        /// Place the caret at the end of the text when the textboxes get focus
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtbox_GotFocus(object sender, RoutedEventArgs e)
        {
            TextBox txtbox = sender as TextBox;
            // Zero-length selection at the end of the text: with "Smith" the caret lands at index
            // 5, so typing appends instead of replacing. The cast assumes this handler is only
            // attached to TextBoxes, as in the XAML.
            txtbox.Select(txtbox.Text.Length, 0);
        }
    }

    /// <summary>
    /// Arguments for Export event
    /// </summary>
    public class ExportEventArguments : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExportEventArguments"/> class.
        /// </summary>
        /// <param name="exportData">The export data.</param>
        public ExportEventArguments(ExportToDWGViewModel exportData)
        {
            this.ExportData = exportData;
        }

        /// <summary>
        /// Gets or sets ExportData.
        /// </summary>
        public ExportToDWGViewModel ExportData { get; set; }
    }
}
