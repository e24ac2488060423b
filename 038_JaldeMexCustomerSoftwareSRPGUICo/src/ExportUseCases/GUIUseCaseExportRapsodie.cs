/*
 * Exports chosen NetLVSwitchboard items through ExporterRapsodie. It first checks that a project
 * is open and its sizing result is valid. It then shows the exportable switchboards in a dialog
 * with check boxes and, for the checked ones, asks for a target path and writes them there. The
 * dialog edits the same collection that is read afterwards, so the choice comes back through
 * IsChecked. The view is disabled while the dialog and export run and re-enabled at the end, and
 * any exception in the flow is shown as a blocking localized message instead of escaping.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using JaldeMex.CustomerSoftware.Kernel.ElectricalEquipment.ElectricalProperties;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.ExportRapsodie;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases.View;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;
using JaldeMex.Kernel.ExportRapsodie.Exceptions;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ExportUseCases
{
    public class GUIUseCaseExportRapsodie : GUIUseCase
    {
        /// <summary>
        /// The exporter that lists the switchboards and writes them.
        /// </summary>
        private ExporterRapsodie ExporterRapsodie { get; } = new ExporterRapsodie();

        /// <summary>
        /// Static, so the last chosen path is kept across instances for the life of the process and
        /// passed as the starting folder of the next browse.
        /// </summary>
        private static string rootFolder = "";

        public GUIUseCaseExportRapsodie(GUIController theParentController) : base(theParentController)
        {
        }

        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            return true;
        }

        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Returns false only when no project is open or the sizing result is invalid. Every other
        /// outcome returns true, including cancel, an empty selection and a caught exception.
        /// </summary>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool result = false;
            // These resets run before any check, so they happen even when the export is then
            // refused.
            ParentController.ResetNonPlacedCircuit();
            ParentController.ResetDiagram();
            try
            {
                if (Session.CurrentGuiProject == null)
                {
                    return false;
                }

                // Export needs computed sizing results; without them the user gets a blocking
                // message and no dialog is shown.
                if (!Session.CurrentKernelProject.CurrentElectricalNetwork.IsSizingResultValid)
                {
                    var exception = new ExportException("ExportException_SolutionMustBeCalculated",
                                                        ExportExceptionDictionaryAccessor.Instance);
                    MessagesNotifier.Instance.Notify(MessageBehavior.Blocking, exception.LocalizedMessage);
                    return false; //stop the process here if the calculation is not valid
                }


                var ExportElements =
                    new ObservableCollection<CheckableNetLVSwitchboard>(
                        CheckableNetLVSwitchboard.returnList(
                            ExporterRapsodie.ListElements(Session.CurrentKernelProject)));
                // The dialog binds to ExportElements, so its check boxes edit the same items that
                // the loop below reads.
                var CustomerInput = new ExportDialog {DataContext = ExportElements};
                DialogInformation DialogInfo = GetDialogInformation(CustomerInput);

                // The view is disabled only after the early returns, so every path that gets here
                // also reaches the re-enable at the end, even when an exception is caught.
                Session.GuiController.DisableView(true);

                Mouse.OverrideCursor = Cursors.Arrow;
                var dialogResult = GUIWindowTools.ShowDialogWindow(DialogInfo);

                // The selection is read whatever button closed the dialog, but it is only used
                // when OK was pressed.
                var ExportList = new List<NetLVSwitchboard>();
                var ExportListName = new List<string>();
                foreach (CheckableNetLVSwitchboard check in ExportElements)
                {
                    if (check.IsChecked)
                    {
                        ExportList.Add(check.Switch);
                        ExportListName.Add(check.Switch.Name.Value);
                    }
                }


                // When every item is unchecked, OK does nothing: no browse dialog and no message.
                if (dialogResult == DialogButtonResult.OK && ExportList.Count > 0)
                {
                    string path = GUIWindowTools.BrowseDialog(rootFolder, ExportListName,
                                                              GuiControllerResource.ExportRapsodie_Folder_Title,
                                                              GuiControllerResource.ExportRapsodie_ext, true);
                    // A null or empty path ends the flow without exporting, and rootFolder keeps
                    // its old value.
                    if (!string.IsNullOrEmpty(path))
                    {
                        rootFolder = path;
                        WPFHelpers.StartWaitCursor();


                        ExporterRapsodie.ExportElements(ExportList, path);
                        WPFHelpers.StopWaitCursor();
                        var exception = new ExportException("ExportException_Success",
                                                            ExportExceptionDictionaryAccessor.Instance);
                        MessagesNotifier.Instance.Notify(MessageBehavior.SystemTrayNotification,
                                                         exception.LocalizedMessage);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from listing, the dialogs or the export lands here. Its message is
                // built into a property and passed with the error key to form the localized text.
                var exception = new ExportException("ExportException_Error", ExportExceptionDictionaryAccessor.Instance,
                                                    ElectricalPropertyBuilder.Build(ex.Message));


                MessagesNotifier.Instance.Notify(MessageBehavior.Blocking, exception.LocalizedMessage);
            }
            // Called on every path that reaches here, so the wait cursor is cleared even when the
            // export threw before its own stop call.
            WPFHelpers.StopWaitCursor();

            result = true;

            Session.GuiController.DisableView(false);
            return result;
        }

        /// <summary>
        /// Builds an information dialog whose only content is the given object, with localized OK
        /// and Cancel buttons mapped to the matching DialogButtonResult values.
        /// </summary>
        private static DialogInformation GetDialogInformation(Object exportList)
        {
            var dialogInformation = new DialogInformation()
                                        {
                                            Title = GuiControllerResource.ExportRapsodie_Title,
                                            Content = null,
                                            Instruction = null,
                                            ExclusiveOptions = false,
                                            Icon = DialogIcon.Information,
                                            CustomContent = exportList
                                        };

            dialogInformation.AddButtonItem(new DialogButtonItem()
                                                {
                                                    Caption =
                                                        "RDA_MessageBoxOk".GetStringFromKey(
                                                            Session.GuiController.GuiResourceManager),
                                                    Result = DialogButtonResult.OK
                                                });
            dialogInformation.AddButtonItem(new DialogButtonItem()
                                                {
                                                    Caption =
                                                        "RDA_MessageBoxCancel".GetStringFromKey(
                                                            Session.GuiController.GuiResourceManager),
                                                    Result = DialogButtonResult.Cancel
                                                });
            return dialogInformation;
        }

        /// <summary>
        /// Passes the three arguments on as launch parameters together with the pre-condition check
        /// and the treatment; UseCaseTreatment itself does not read them.
        /// </summary>
        public bool LaunchUseCase(string SaveProjectPath, bool IsUserAction, bool IsSaveAsAction)
        {
            return LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, SaveProjectPath, IsUserAction,
                                 IsSaveAsAction);
        }
    }
}
