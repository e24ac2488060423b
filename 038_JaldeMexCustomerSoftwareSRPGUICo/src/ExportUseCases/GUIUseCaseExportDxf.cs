using System;
using System.Globalization;
using System.IO;
using System.Windows;

using Microsoft.Win32;

using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Exceptions;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;

using ResourcesProvider = JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources.GuiControllerResource;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases
{
    /// <summary>
    /// ExportToDxf Usecase.
    /// </summary>
    public class GUIUseCaseExportDxf : GUIUseCase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GUIUseCaseExportDxf"/> class.
        /// </summary>
        /// <param name="theParentController">The parent controller.</param>
        public GUIUseCaseExportDxf(GUIController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Chek the preconditions.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>Result precondition.</returns>
        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Checks the post conditions.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>Result precondition.</returns>
        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Uses the case treatment.
        /// </summary>
        /// <param name="LaunchParameters">The launch parameters.</param>
        /// <returns>use case result.</returns>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool returnValue = false;

            try
            {
                // The view is disabled and the wait cursor started before the save dialog opens,
                // so the whole interaction runs with the main view locked.
                Session.GuiController.DisableView(true);
                WPFHelpers.StartWaitCursor();

                // An empty path means the user cancelled the dialog; nothing is exported and no
                // message is shown.
                string saveFile = BrowseDialog();
                if (!string.IsNullOrEmpty(saveFile))
                {
                    // If the export throws, the success dialog is skipped and the catch below
                    // shows the error to the user.
                    GUIController.ExportDiagramAsDxf(saveFile);

                    // The cursor and view are restored before the success dialog so the user can
                    // act on it; the finally block repeats this, which leaves the same state.
                    WPFHelpers.StopWaitCursor();
                    Session.GuiController.DisableView(false);

                    //// Open an information messagebox dialog 
                    DialogInformation dialogInformation = new DialogInformation
                    {
                        Title = ResourcesProvider.ExportToDxf_Title,
                        Content = null,
                        Instruction = ResourcesProvider.ExportToDxfSucceed,
                        ExclusiveOptions = false,
                        Icon = DialogIcon.Information
                    };
                    dialogInformation.AddButtonItem(new DialogButtonItem()
                    {
                        Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager),
                        Result = DialogButtonResult.OK
                    });
                    MessageDialogBox.ShowDialog(dialogInformation);
                }
            }
            catch (Exception ex)
            {
                WPFHelpers.StopWaitCursor();
                Session.GuiController.DisableView(false);
                System.Windows.MessageBox.Show(ex.Message, ResourcesProvider.ExportToDxf_Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            finally
            {
                WPFHelpers.StopWaitCursor();
                Session.GuiController.DisableView(false);
            }

            // The result is true whether the export succeeded or was cancelled, so callers
            // cannot tell these cases apart from the return value.
            returnValue = true;
            return returnValue;
        }

        /// <summary>
        /// Browse a dialog box to save DXF file.
        /// </summary>
        /// <returns>dxf file name</returns>
        private static string BrowseDialog()
        {
            string returnValue = string.Empty;
            // The save dialog can change the process working directory, so it is captured here and
            // restored before returning.
            string parentDirectory = Environment.CurrentDirectory;

            // Configure save file dialog box 
            FileDialog dialog = new SaveFileDialog();

            string saveTitle = SeLocExtension.GetStringFromKey("SaveProject_SaveTitle", Session.GuiController.GuiResourceManager);
            string saveFilter = SeLocExtension.GetStringFromKey("SaveProject_SaveFilter", Session.GuiController.GuiResourceManager);
            
            string saveDefaultName;
            // The default file name is the open project's name without its extension, or a
            // localized default name when no project path is set.
            if (!string.IsNullOrEmpty(Session.GuiController.ProjectPathName))
            {
                 saveDefaultName = Path.GetFileNameWithoutExtension(Session.GuiController.ProjectPathName);
            }
            else
            {
                 saveDefaultName = SeLocExtension.GetStringFromKey("SaveProject_SaveDefaultName", Session.GuiController.GuiResourceManager);
            }

            dialog.Title = saveTitle;
            dialog.DefaultExt = string.Empty;                         // Default file extension
            dialog.FileName = saveDefaultName;
            // The localized filter text is used as the label of a single DXF filter entry.
            dialog.Filter = saveFilter + "(*.dxf)|*.dxf";

            // Show save file dialog box
            bool? result = dialog.ShowDialog();

            // Process save file dialog box results 
            if (result == true)
            {
                // Save document 
                returnValue = dialog.FileName;

                // Test if file ends with .dxf, otherwise add it
                if (!returnValue.ToLower(CultureInfo.CurrentCulture).EndsWith(".dxf", StringComparison.OrdinalIgnoreCase))
                {
                    // The extension is appended when the user typed a name without it, so "plan"
                    // becomes "plan.dxf", while "Plan.DXF" is kept as it is.
                    returnValue += ".dxf";
                }
            }

            // This runs whether the dialog was confirmed or cancelled.
            Environment.CurrentDirectory = parentDirectory;
            return returnValue;
        }

        /// <summary>
        /// Launch the use case.
        /// </summary>
        /// <param name="SaveProjectPath">Neutral Export path</param>
        /// <param name="IsUserAction">user action (used when logoff).</param>
        /// <param name="IsSaveAsAction">if true, the save file dialog box is opened and the save process canceled is restarted.</param>
        /// <returns>true if succeeded.</returns>
        public bool LaunchUseCase(string SaveProjectPath, bool IsUserAction, bool IsSaveAsAction)
        {
            // The launch path and flags are passed through to the base launcher; this treatment
            // itself reads none of them.
            return this.LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, SaveProjectPath, IsUserAction, IsSaveAsAction);
        }
    }
}
