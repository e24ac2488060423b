/*
 * Builds and shows the modal dialogs used when picking an export folder. BrowseDialog shows a
 * folder picker in a loop; when asked to verify names and a target file already exists there, it
 * builds the overwrite question with OverWriteDialogInformation and shows it through
 * ShowDialogWindow, re-opening the picker until the user confirms or cancels. The working
 * directory is saved before and restored after, and the chosen path is returned, or an empty
 * string on cancel.
 */
using System;
using System.Windows;
using System.Resources;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
using JaldeMex.CustomerSoftware.SRP.GUI.Controller.Resources;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller
{
    /// <summary>
    /// Controller to show window
    /// </summary>
    public static class GUIWindowTools
    {
        /// <summary>
        /// Get the Over write message Box
        /// </summary>
        /// <returns></returns>
        public static DialogInformation OverWriteDialogInformation()
        {
            DialogInformation dialog;

            // Content is left null so only the title and instruction text appear; the button
            // captions come from the session's GUI resource manager rather than from the static
            // resource class used for the texts.
            dialog = new DialogInformation
            {
                Title = GuiControllerResource.ExportRapsodie_OwerWrite_Question,
                Content = null,
                Instruction = GuiControllerResource.ExportRapsodie_OwerWrite_Instructions,
                ExclusiveOptions = false,
                Icon = DialogIcon.Question
            };
            // The OK button maps to DialogButtonResult.Ok, the only result BrowseDialog treats as
            // permission to overwrite.
            dialog.AddButtonItem(new DialogButtonItem
            {
                Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxOk", Session.GuiController.GuiResourceManager),
                Result = DialogButtonResult.Ok
            });
            dialog.AddButtonItem(new DialogButtonItem
            {
                Caption = SeLocExtension.GetStringFromKey("RDA_MessageBoxCancel", Session.GuiController.GuiResourceManager),
                Result = DialogButtonResult.Cancel
            });

            return dialog;
        }

        /// <summary>
        /// Browse folder for opening
        /// </summary>
        /// <param name="rootFolder">Current Folder</param>
        /// <param name="names">collection of the file name</param>
        /// <param name="title">Title description</param>
        /// <param name="ext">extension</param>
        /// <param name="verifyNames">true if we need to verify folder containt name file</param>
        /// <returns>if it is a path of valid file</returns>
        public static string BrowseDialog(string rootFolder, List<string> names, string title, string ext, bool verifyNames)
        {
            var folderPath = string.Empty;
            string currentDirectory = Environment.CurrentDirectory;
            var diag = new FolderBrowserDialog();
            diag.Description = title;
            // A root folder that does not exist is ignored and the picker opens at its default
            // location.
            if (Directory.Exists(rootFolder))
            {
                diag.SelectedPath = rootFolder;
            }
            bool cond = false;

            // Each pass shows the picker once; cond becomes true only on cancel, on a folder with
            // no clashing file, or on a confirmed overwrite.
            while (!cond)
            {
                DialogResult result = diag.ShowDialog();
                // Both OK and Yes count as a choice; any other result ends the loop with an empty
                // path.
                if (result == DialogResult.OK || result == DialogResult.Yes)
                {
                    folderPath = diag.SelectedPath;
                    rootFolder = folderPath;
                    if (verifyNames)
                    {
                        bool exist = false;
                        foreach (var tmp in names)
                        {
                            // ext is appended straight after the name, so it must carry its own
                            // dot; for names A and B with ext .xml in C:\out, the file
                            // C:\out\B.xml alone is enough to raise the question.
                            if (System.IO.File.Exists(folderPath + "\\" + tmp + ext))
                            {
                                exist = true;
                            }
                        }

                        DialogButtonResult dialogResult;
                        if (exist == true)
                        {
                            dialogResult = GUIWindowTools.ShowDialogWindow(GUIWindowTools.OverWriteDialogInformation());
                            if (dialogResult == DialogButtonResult.Ok)
                            {
                                cond = true;
                            }
                            else
                            {
                                // Declining the overwrite leaves cond false, so the same picker is
                                // shown again, still holding the folder just chosen as its
                                // SelectedPath.
                                cond = false;
                            }
                        }
                        else
                        {
                            cond = true;
                        }
                    }
                    else
                    {
                        cond = true;
                    }
                }
                else
                {
                    folderPath = string.Empty;
                    cond = true;
                }
            }
            // The working directory captured before the picker is restored, so callers see it
            // unchanged whatever the dialog did to it.
            Environment.CurrentDirectory = currentDirectory;
            return folderPath;
        }

        /// <summary>
        /// Show the dialog window
        /// </summary>
        /// <param name="dialogInformation">The current dialog Information</param>
        /// <returns>the result of the dialog box</returns>
        public static DialogButtonResult ShowDialogWindow(IDialogInformation dialogInformation)
        {
            DialogWindow dbWindow = null;

            // The WPF main window is the owner so the dialog stays over it; ShowDialog blocks
            // until the user closes it, after which Result holds the chosen button.
            Window win = System.Windows.Application.Current.MainWindow;
            dbWindow = new DialogWindow(win, dialogInformation);

            dbWindow.ShowDialog();

            return dbWindow.Result;
        }
    }
}
