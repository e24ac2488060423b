using System;
using System.Collections.Generic;
using System.IO;

using JaldeMex.CustomerSoftware.Kernel.Controller;
using JaldeMex.CustomerSoftware.Kernel.ElectricalTopology;
using JaldeMex.CustomerSoftware.Kernel.Notifying;
using JaldeMex.CustomerSoftware.Kernel.Project;
using JaldeMex.CustomerSoftware.Kernel.Project.Exceptions;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.ProjectUseCases
{
    public class GUIUseCaseOpenProject : GUIUseCase
    {
        private const int IterationBeforeAbortOnOpen = 3;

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

        public GUIUseCaseOpenProject(GUIController theParentController)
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
            bool returnValue = true;

            // With no path argument the pre-check passes and the treatment does nothing.
            if (LaunchParameters.Length > 0)
            {
                var strFilePath = (string)LaunchParameters[0];

                try
                {
                    BinSerializer.CheckIfFileProjectOk(strFilePath, false);
                }
                catch (PersistenceObjectException exception)
                {
                    MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, exception.LocalizedMessage);
                    messageList.Add(exception.LocalizedMessage);
                    returnValue = false;
                }
            }
            return returnValue;
        }

        /// <summary>
        /// Verify after the use case execution
        /// </summary>
        /// <param name="LaunchParameters">Use case parameters</param>
        /// <returns>Condition not checked</returns>
        protected override bool CheckPostConditions(params object[] LaunchParameters)
        {
            bool returnValue = true;

            return returnValue;
        }

        /// <summary>
        /// Use Case treatment
        /// </summary>
        /// <param name="launchParameters">Use case parameters. LPUseCaseOpenOrSaveProject type</param>
        /// <returns>True if the use case is well completed</returns>
        protected override bool UseCaseTreatment(params object[] LaunchParameters)
        {
            bool returnValue = false;

            // Messages from a previous run are dropped so MessageList only reflects this launch.
            messageList.Clear();

            ParentController.ResetNonPlacedCircuit();
            ParentController.ResetDiagram();
            ParentController.ClearUndoHistory();

            if (LaunchParameters.Length > 0)
            {
                try
                {
                    var strFilePath = (string)LaunchParameters[0];
                    bool isOpen = false;

                    if (!string.IsNullOrEmpty(strFilePath))
                    {
                        // Reset the user's previous answer so a stale reply from an earlier open
                        // cannot end the retry loop.
                        Session.UserAnsweredOpenProject = false;
                        Session.UserAnswerOpenProject = false;

                        UseCaseOpenProject.DescendingCompatibilityMessageEnable = false;
                        UseCaseOpenProject.RegulationAreaMessageEnable = false;

                        // Up to three attempts. Attempts after the first turn the compatibility
                        // and regulation-area messages back on, so the first pass is silent and
                        // later passes can show them to the user.
                        for (int iterationCount = 0; iterationCount < IterationBeforeAbortOnOpen; iterationCount++)
                        {
                            if (iterationCount > 0)
                            {
                                UseCaseOpenProject.DescendingCompatibilityMessageEnable = true;
                                UseCaseOpenProject.RegulationAreaMessageEnable = true;
                            }

                            // The kernel opens a copy in the application-data temp folder, not the
                            // user's file. Only the file name is kept, e.g. "C:\\proj\\a.eac"
                            // gives "a.eac".
                            string tmpFilePathInAppData = strFilePath.Contains("\\")
                                ?
                                    PathHelper.GetTempPathInApplicationData(strFilePath.Substring(strFilePath.LastIndexOf("\\", StringComparison.Ordinal)).Replace("\\", ""))
                                :
                                    PathHelper.GetTempPathInApplicationData(strFilePath);

                            // The copy overwrites any leftover temp file with the same name.
                            File.Copy(strFilePath, tmpFilePathInAppData, true);

                            returnValue = Session.OpenProject(tmpFilePathInAppData);

                            if (returnValue)
                            {
                                ParentController.AddFileToMRU(new FileInfo(strFilePath));

                                // After a successful open, the project path points back to the
                                // user's file and not the temp copy, so a later save targets the
                                // original location.
                                Session.CurrentGuiProject.ProjectFullPath = strFilePath;

                                ParentController.SetElectricalNetworkTask();

                                Session.GuiController.SolutionValidity = false;

                                isOpen = true;
                                break;
                            }

                            // Break if the user has answered NO or OK in MessageForm
                            if (Session.UserAnsweredOpenProject && !Session.UserAnswerOpenProject)
                                break;
                        }

                        // When every attempt fails or the user declines, the half-loaded project
                        // is cleared and one error naming the path is reported.
                        if (!isOpen)
                        {
                            Session.ClearProject();

                            var guiUseCaseException = new GuiUseCaseException("ErrorOpeningFile", GuiUseCaseExceptionDictionaryAccessor.Instance, new StringParameter(strFilePath));
                            MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, guiUseCaseException.LocalizedMessage);
                            messageList.Add(guiUseCaseException.LocalizedMessage);
                        }
                    }
                }
                catch (PersistenceObjectException exception)
                {
                    Session.ClearProject();

                    MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, exception.LocalizedMessage);
                    messageList.Add(exception.LocalizedMessage);
                    returnValue = false;
                }
                catch (Exception exception)
                {
                    // Only file-system and path errors become a user message. Any other exception
                    // is rethrown unchanged.
                    if ((exception is UnauthorizedAccessException) ||
                        (exception is ArgumentException) ||
                        (exception is PathTooLongException) ||
                        (exception is DirectoryNotFoundException) ||
                        (exception is FileNotFoundException) ||
                        (exception is IOException) ||
                        (exception is NotSupportedException))
                    {
                        var guiUseCaseException = new GuiUseCaseException("ErrorOpeningFileUnexpected", GuiUseCaseExceptionDictionaryAccessor.Instance, new StringParameter(exception.Message));
                        MessagesNotifier.Instance.Notify(MessageBehavior.NotifyAndLog, guiUseCaseException.LocalizedMessage);
                        messageList.Add(guiUseCaseException.LocalizedMessage);
                        Session.ClearProject();
                    }
                    else
                    {
                        throw;
                    }
                }
            }
            return returnValue;
        }

        public bool LaunchUseCase(string OpenProjectPath)
        {
            // A refusal before the treatment (which clears the list) shows this Open's reasons only.
            messageList.Clear();
            bool returnValue = base.LaunchUseCase(CheckPreConditions, UseCaseTreatment, null, new object[] {OpenProjectPath});
            // The start page leaves the failure's messages to this method: they are shown through the shell's dialog.
            foreach (LocalizedMessage message in messageList)
            {
                var dialog = new DialogInformationExt { Title = GuiControllerResource.RDA_MessageBoxTitle, Instruction = message.Text, Icon = DialogIcon.Error };
                dialog.AddButtonItem(new DialogButtonItem { Caption = GuiControllerResource.RDA_MessageBoxOk, Result = DialogButtonResult.OK });
                ParentController.ShowSynchronousErrorMessage(dialog);
            }
            return returnValue;
        }
    }
}
