using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Input;
using Microsoft.Win32;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.Kernel.Project.Exceptions;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions;
using JaldeMex.CustomerSoftware.SRP.Infrastructure.CommonTools;


namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases
{

    /// <summary>
    /// Implement related of save a project
    /// </summary>
    public class GUIUseCaseSaveProject : GUIUseCase 
    {
        private const int IterationBeforeAbortOnSave = 3;

        /// <summary>
        /// Gets MessageList (Read Only property)
        /// </summary>
        public List<LocalizedMessage> MessageList
        {
            get
            {
                return messageList;
            }       
        }

        private readonly List<LocalizedMessage> messageList = new List<LocalizedMessage>();

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theParentController">MVC parent controller</param>
        public GUIUseCaseSaveProject(GUIController theParentController)
            : base(theParentController)
        {
        }

        /// <summary>
        /// Verify before the use case execution
        /// </summary>
        /// <param name="LaunchParameters">Use case parameters</param>
        /// <returns>Condition not respect => false and Use case aborted, Condition respect => true</returns>
        protected override bool CheckPreConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Verify after the use case execution
        /// </summary>
        /// <param name="LaunchParameters">Use case parameters</param>
        /// <returns>Condition not checked</returns>
        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            return true;
        }

        /// <summary>
        /// Use Case treatment
        /// </summary>
        /// <param name="launchParameters">Use case parameters. LPUseCaseOpenOrSaveProject type</param>
        /// <returns>True if the use case is well completed</returns>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool returnValue = false;

            messageList.Clear();

            // Index 2 is read before the length check below, so callers must always pass three
            // parameters, as LaunchUseCase does.
            var isSaveAsAction = (bool) LaunchParameters[2];

            ParentController.ResetNonPlacedCircuit();
            ParentController.ResetDiagram();

            try
            {
                if (Session.CurrentGuiProject == null)
                {
                    return true;
                }

                // A stored path whose file no longer exists forces Save As, so the user picks a
                // new location.
                if (!(String.IsNullOrEmpty(GUIController.CurrentGuiProject.ProjectFullPath)) &&
                    !(File.Exists(GUIController.CurrentGuiProject.ProjectFullPath)))
                    isSaveAsAction = true;

                // An unmodified project with no Save As requested counts as saved with nothing
                // written.
                if (!Session.IsCurrentProjectModified && !isSaveAsAction)
                {
                    return true;
                }

                if (LaunchParameters.Length > 1)
                {
                    var strFilePath = (string) LaunchParameters[0];
                    if (string.IsNullOrEmpty(strFilePath))
                    {
                        // An empty path argument falls back to the project's current path.
                        strFilePath = GUIController.CurrentGuiProject.ProjectFullPath;
                    }

                    var isUserAction = (bool) LaunchParameters[1];

                    // If no user action, do a Save As
                    if (!isUserAction)
                    {
                        var question = Session.GuiController.GuiResourceManager.GetStringFromKey("SaveFile");
                        var seDialogInformation = new DialogInformation()
                                                      {
                                                          Title = Session.GuiController.GuiResourceManager.GetStringFromKey("RDA_MessageBoxTitle"),
                                                          Instruction = question,
                                                          Icon = DialogIcon.Warning
                                                      };
                        seDialogInformation.AddButtonItem(new DialogButtonItem()
                                                              {
                                                                  Caption = Session.GuiController.GuiResourceManager.GetStringFromKey("RDA_MessageBoxYes"),
                                                                  Result = DialogButtonResult.Ok
                                                              });
                        seDialogInformation.AddButtonItem(new DialogButtonItem()
                                                              {
                                                                  Caption = Session.GuiController.GuiResourceManager.GetStringFromKey("RDA_MessageBoxNo"),
                                                                  Result = DialogButtonResult.No
                                                              });
                        seDialogInformation.AddButtonItem(new DialogButtonItem()
                                                              {
                                                                  Caption = Session.GuiController.GuiResourceManager.GetStringFromKey("RDA_MessageBoxCancel"),
                                                                  Result = DialogButtonResult.Cancel
                                                              });

                        // The view is disabled and the arrow cursor forced while the modal prompt
                        // is shown.
                        Session.GuiController.DisableView(true);

                        Mouse.OverrideCursor = Cursors.Arrow;

                        DialogButtonResult result = MessageDialogBox.ShowDialog(seDialogInformation);
                        Session.GuiController.DisableView(false);
                        WPFHelpers.StartWaitCursor();
                        if (result == DialogButtonResult.No)
                        {
                            return true;
                        }
                        if (result == DialogButtonResult.Cancel || result == DialogButtonResult.Close)
                        {
                            WPFHelpers.StopWaitCursor();
                            return false;
                        }
                    }

                    // If path is invalid, browse dialog
                    if (!File.Exists(strFilePath) || isSaveAsAction)
                    {
                        strFilePath = BrowseDialog();
                    }

                    WPFHelpers.StartWaitCursor();

                    // If path is valid
                    if (!string.IsNullOrEmpty(strFilePath))
                    {
                        // SaveProject fills the backup path that the error message names.
                        var backupFilePath = "";
                        returnValue = SaveProject(strFilePath, ref backupFilePath);

                        if (!returnValue)
                        {
                            var guiUseCaseException = new GuiUseCaseException("ErrorSavingFile", GuiUseCaseExceptionDictionaryAccessor.Instance,
                                                                              new StringParameter(strFilePath), new StringParameter(backupFilePath));

                            messageList.Add(guiUseCaseException.LocalizedMessage);
                            MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, guiUseCaseException.LocalizedMessage);
                        }
                    }
                }
            }
            catch (PersistenceObjectException exception)
            {
                MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, exception.LocalizedMessage);
                messageList.Add(exception.LocalizedMessage);
            }
            catch (Exception exception)
            {
                if ((exception is UnauthorizedAccessException) ||
                    (exception is ArgumentException) ||
                    (exception is PathTooLongException) ||
                    (exception is DirectoryNotFoundException) ||
                    (exception is FileNotFoundException) ||
                    (exception is IOException) ||
                    (exception is NotSupportedException))
                {
                    var guiUseCaseException = new GuiUseCaseException("ErrorSavingFileUnexpected", GuiUseCaseExceptionDictionaryAccessor.Instance, 
                                                                      new StringParameter(exception.Message));
                    MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, guiUseCaseException.LocalizedMessage);                   
                    messageList.Add(guiUseCaseException.LocalizedMessage);
                }
                else
                {
                    throw;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Save Action
        /// </summary>
        public bool SaveProject(string saveProjectPath, ref string backupFilePath)
        {
            bool hasSaved = false;
            bool hasSavedAndChecked = false;

            //Create backup file
            if (File.Exists(saveProjectPath))
            {
               // The backup swaps the ".eac" extension for ".bak", e.g. "x.eac" gives "x.bak". The
               // name must contain ".eac", or Substring gets -1 and throws.
               backupFilePath  = saveProjectPath.Substring(0, (saveProjectPath.LastIndexOf(".eac", StringComparison.OrdinalIgnoreCase))) + ".bak" ;             
                //Copy Project file
               File.Copy(saveProjectPath, backupFilePath, true);
            }

            // Create tmp file path
            var tmpFilePathInAppData = "";

            if (saveProjectPath.Contains("\\"))
            {
                // Saving goes through an application-data temp file named after the target file
                // name only.
                tmpFilePathInAppData = PathHelper.GetTempPathInApplicationData(saveProjectPath.Substring(saveProjectPath.LastIndexOf("\\", StringComparison.Ordinal)).Replace("\\", ""));
            }
            else
            {
                tmpFilePathInAppData = PathHelper.GetTempPathInApplicationData(saveProjectPath);                
            }

            // Try 3 times SaveCurrentProject (if failure)
            for (int iterationCount = 0; iterationCount < IterationBeforeAbortOnSave; iterationCount++)
            {
                BinSerializer.CheckIfFileProjectOk(tmpFilePathInAppData, true);

                // Save Project in local path (AppData) before saving it on the final path
                hasSaved = Session.SaveCurrentProject(tmpFilePathInAppData);

                if (hasSaved)
                {
                    //Copy Project file
                    File.Copy(tmpFilePathInAppData, saveProjectPath, true);

                    //Check Project file
                    bool returnValueCheck = hasSaved && CheckDeserializationUtility.CheckProject(saveProjectPath);

                    // MRU and the project path are updated, and the temp file deleted, only after
                    // the written file reads back correctly.
                    if (returnValueCheck)
                    {
                        ParentController.AddFileToMRU(new FileInfo(saveProjectPath));

                        Session.CurrentGuiProject.ProjectFullPath = saveProjectPath;

                        hasSavedAndChecked = true;

                        File.Delete(tmpFilePathInAppData);
                        break;
                    }
                }
            }

            return hasSavedAndChecked;
        }

        /// <summary>
        /// Allow to get the new project path when it is a save as (show the Save dialog window)
        /// </summary>
        /// <returns>New project path</returns>
        private static string BrowseDialog()
        {
            var stringProject = string.Empty;
            // The current directory is restored after the dialog, since the save dialog can change
            // it.
            string currentDirectory = Environment.CurrentDirectory;
            var saveFileDialog = new SaveFileDialog();

            string saveProjectTitle = Session.GuiController.GuiResourceManager.GetStringFromKey("SaveProject_SaveTitle");
            string saveProjectFilter = Session.GuiController.GuiResourceManager.GetStringFromKey("SaveProject_SaveFilter");
            string saveProjectDefaultName;

            if (!string.IsNullOrEmpty(Session.GuiController.ProjectPathName))
            {
                saveProjectDefaultName = Path.GetFileName(Session.GuiController.ProjectPathName);
            }
            else
            {
                saveProjectDefaultName = Session.GuiController.GuiResourceManager.GetStringFromKey("SaveProject_SaveDefaultName");
            }

            saveFileDialog.Title = saveProjectTitle;
            saveFileDialog.DefaultExt = "";
            saveFileDialog.FileName = saveProjectDefaultName;
            saveFileDialog.Filter = saveProjectFilter + "(*.eac)|*.eac";

           bool? result = saveFileDialog.ShowDialog();

            if (result.HasValue && (bool)result)
            {
                stringProject = saveFileDialog.FileName;

                // ".eac" is appended when the chosen name lacks it, e.g. "plan" becomes
                // "plan.eac".
                if (!stringProject.ToLower(CultureInfo.CurrentCulture).EndsWith(".eac", StringComparison.OrdinalIgnoreCase))
                {
                    stringProject = stringProject + ".eac";
                }
            }

            Environment.CurrentDirectory = currentDirectory;

            return stringProject;
        }

        public bool LaunchUseCase(string SaveProjectPath, bool IsUserAction, bool IsSaveAsAction)
        {
            return base.LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, 
                                      new object[] {SaveProjectPath, IsUserAction, IsSaveAsAction});
        }
    }
}
