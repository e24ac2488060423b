using Microsoft.Win32;

namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Services
{
    /// <summary>
    /// Shows the system's file dialogs.
    /// </summary>
    public class DialogService
    {
        /// <summary>
        /// Lets the user pick one file; returns its full path, or an empty string when the dialog
        /// is cancelled.
        /// </summary>
        public string GetOpenFileName(string filter, string initialDirectory, bool checkFileExists, bool multiselect, bool checkPathExists)
        {
            var dialog = new OpenFileDialog
            {
                Filter = filter,
                InitialDirectory = initialDirectory,
                CheckFileExists = checkFileExists,
                Multiselect = multiselect,
                CheckPathExists = checkPathExists
            };

            return dialog.ShowDialog() == true ? dialog.FileName : string.Empty;
        }
    }
}
