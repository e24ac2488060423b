namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
   #region Using Directives

   using System;
   using System.IO;
   using System.Linq;
   using JaldeMex.Automation.SoMachineBasic.Entities;
   using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
   using CommonServiceLocator;
   using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
   using System.Collections.Generic;
   using JaldeMex.Automation.SoMachineBasic.Business.Resources;
   using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Readers.CsvGrammar;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;
   using CommonResources = JaldeMex.Automation.SoMachineBasic.Common.CommonResources;
   #endregion Using Directives

   /// <summary>
   /// Action Base object
   /// </summary>
   public class ActionBase
   {
      #region Default / Temporary directories

      /// <summary>
      /// Default temporary directory path
      /// </summary>
      protected static string TemporaryDirectoryPath = Path.Combine(Path.GetTempPath(), "TransferToolBasic");

      /// <summary>
      /// Temporary upload file path
      /// </summary>
      protected string TemporaryUploadFilePath = Path.Combine(TemporaryDirectoryPath, "usr/app/project.smbk");

      /// <summary>
      /// Temporary download file path
      /// </summary>
      protected string TemporaryDownloadFilePath = Path.Combine(TemporaryDirectoryPath, "usr/app/");

      /// <summary>
      /// Path of the memories CSV file that is written under the temporary folder during a memory
      /// backup.
      /// </summary>
      protected string TemporaryBackupMemoriesFilePath = Path.Combine(TemporaryDirectoryPath, "usr/mem/Memories.csv");

      #endregion Default / Temporary directories

      #region Services

      /// <summary>
      /// The binary.dat file
      /// </summary>
      public const string BinaryDat = "Binary.dat";

      /// <summary>
      /// The metadatas file
      /// </summary>
      public const string Metadatas = "metadatas";

      /// <summary>
      /// The _logger
      /// </summary>
      public static ILogger _logger = LoggerManager.Get(typeof(ActionBase).FullName);

      /// <summary>
      /// The IAsyncCodeGeneratorService
      /// </summary>
      protected static IAsyncCodeGeneratorService CodeGeneratorService = null;

      /// <summary>
      /// The IManagementLevelService
      /// </summary>
      protected static IManagementLevelService ManagementLevelService = null;

      /// <summary>
      /// The Project
      /// </summary>
      protected static ProjectDescriptor Project = null;

      #endregion Services

      #region Static Callback

      /// <summary>
      /// The callback empty
      /// </summary>
      /// <param name="ar">The ar.</param>
      protected static void EmptyCallback(IAsyncResult ar)
      {
      }
 
      #endregion Static Callback

      #region Report

      /// <summary>
      /// The ReportValues
      /// </summary>
      protected static List<ReportMessage> _reportValues = new List<ReportMessage>();

      #endregion Report

      #region Constructor

      /// <summary>
      /// Default constructor for ActionBase object
      /// </summary>
      public ActionBase()
      {
         // The static logger is reassigned by each instance; it is the same logger as the one from
         // the static initializer.
         _logger = LoggerManager.Get(typeof(ActionBase).FullName);
         _logger.LogDebug("Instantiate ActionBase");
      }

      #endregion Constructor

      #region Public Services Methods

      /// <summary>
      /// Inits the services.
      /// </summary>
      public void InitServices()
      {
                         // These services are stored in static fields, so every instance shares
                         // the ones from the latest call. They stay null until this runs, and the
                         // code that uses them depends on that call coming first.
                         _logger.LogDebug("Instantiate CodeGeneratorService, ManagementLevelService and Project from ServiceLocator.");
         CodeGeneratorService = ServiceLocator.Current.GetInstance<IAsyncCodeGeneratorService>();
         ManagementLevelService = ServiceLocator.Current.GetInstance<IManagementLevelService>();
         // The project is captured once here and is not refreshed if the current project changes
         // later.
         Project = ServiceLocator.Current.GetInstance<ISoMachineBasicContext>().CurrentProject;
      }

      /// <summary>
      /// Creates the directory tree.
      /// </summary>
      /// <param name="directoryPath">The directory path.</param>
      /// <returns>Result</returns>
      protected bool CreateDirectoryTree(string directoryPath)
      {
         // Any exception, such as an invalid path or missing rights, is logged and turned into a
         // false result instead of propagating.
         try
         {
            if (!Directory.Exists(directoryPath))
            {
               Directory.CreateDirectory(directoryPath);
            }

            return true;
         }
         catch (Exception exception)
         {
            _logger.LogError("CreateDirectoryTree unsuccessful: " + exception);
            return false;
         }
      }

      /// <summary>
      /// Deletes the directory.
      /// </summary>
      /// <param name="path">The path directory to delete.</param>
      /// <returns>True if the folder was deleted successfully.</returns>
      protected bool DeleteDirectory(string path)
      {
         _logger.LogDebug(string.Format("Delete Directory {0}", path));
         // Subdirectories are deleted depth first; if any child fails, the parent is left in place
         // and false is returned.
         if (Directory.GetDirectories(path).Any(directory => !DeleteDirectory(directory)))
         {
            return false;
         }

         // A failed delete is retried once after an IO or access error; a second failure of any
         // kind returns false. Exceptions of other types thrown by the first attempt are not
         // caught here.
         try
         {
            Directory.Delete(path, true);
         }
         catch (IOException)
         {
            try
            {
               Directory.Delete(path, true);
            }
            catch (Exception)
            {
               return false;
            }
         }
         catch (UnauthorizedAccessException)
         {
            try
            {
               Directory.Delete(path, true);
            }
            catch (Exception)
            {
               return false;
            }
         }

         return true;
      }

      #endregion Public Services Methods

      #region Temporary directory

      /// <summary>
      /// Creates temporary directory path if NOT exists
      /// </summary>
      protected static void CreateTemporaryDirectoryPath()
      {
         // Only the root temporary folder is created here; the usr/app and usr/mem subfolders used
         // by the paths above still need their own creation, for example through
         // CreateDirectoryTree.
         if (!Directory.Exists(TemporaryDirectoryPath))
         {
            _logger.LogInfo("Create temporary folder {0}", TemporaryDirectoryPath);
            Directory.CreateDirectory(TemporaryDirectoryPath);
         }
      }

      /// <summary>
      /// Removes the temporary directory path if exists.
      /// </summary>
      protected static void RemoveTemporaryDirectoryPath()
      {
         // The recursive delete removes everything under the temporary root, including uploaded
         // and backup files. Its exceptions are not caught here.
         if (Directory.Exists(TemporaryDirectoryPath))
         {
            _logger.LogInfo("Remove temporary folder {0}", TemporaryDirectoryPath);
            Directory.Delete(TemporaryDirectoryPath, true);
         }
      }

      #endregion Temporary directory

      #region Code Generator Service

      /// <summary>
      /// Shows the errors.
      /// </summary>
      /// <param name="res">The res object.</param>
      public void ShowErrors(ActionResult res)
      {
         // A null result prints nothing.
         if (res != null)
         {
            // ActionResult will have catched exception as execution errors
            foreach (Exception execParam in res.ExecutionErrors)
            {
               Util.DisplaySubError(string.Format("[Exeption] {0}", execParam), _logger, true);
            }

            foreach (ReportMessage execParam in res.ExecutionMessages)
            {
               Util.DisplaySubError(string.Format("[Messages] {0}", execParam.Message), _logger, true);
            }

            foreach (CompilationError comp in res.CompilationErrors)
            {
               // The format placeholders are out of argument order on purpose: the level appears
               // first although it is the fourth argument.
               string compilMess = string.Format("[Compilation Error (Level:{3}, Pou:{0}, Line:{1})] {2}", comp.PouIndex, comp.Line, comp.Message, comp.Level);
               Util.DisplaySubError(compilMess, _logger, true);
            }
         }
      }

      /// <summary>
      /// Adds the report line for each error.
      /// </summary>
      /// <param name="actionType">Type of the action.</param>
      /// <param name="result">The result.</param>
      /// <param name="locationFileType">Type of the location file.</param>
      /// <param name="optionMask">The option mask.</param>
      /// <param name="actionOnFirmware">if set to <c>true</c> [action on firmware].</param>
      /// <param name="actionOnProgram">if set to <c>true</c> [action on program].</param>
      /// <param name="actionOnMemories">if set to <c>true</c> [action on memories].</param>
      /// <param name="actionOnLogFile">if set to <c>true</c> [action on log file].</param>
      /// <param name="actionOnPostConf">if set to <c>true</c> [action on post conf].</param>
      /// <param name="firmwareFileName">Name of the firmware file.</param>
      /// <param name="programFileName">Name of the program file.</param>
      /// <param name="memoriesFileName">Name of the memories file.</param>
      /// <param name="logFileName">Name of the log file.</param>
      /// <param name="postConfFileName">Name of the post conf file.</param>
      protected void AddReportLineForEachError(MemoryActionTypeEnum actionType, ActionResult result, LocationFileTypeEnum locationFileType, uint optionMask, bool actionOnFirmware, bool actionOnProgram, bool actionOnMemories, bool actionOnLogFile, bool actionOnPostConf, string firmwareFileName = "", string programFileName = "", string memoriesFileName = "", string logFileName = "", string postConfFileName = "")
      {
         // Compilation errors, execution errors and execution messages are merged into one list so
         // each becomes its own report line.
         List<string> errorList = new List<string>();
         errorList.AddRange(result.CompilationErrors.Select(error => error.Message));
         errorList.AddRange(result.ExecutionErrors.Select(error => error.Message));
         errorList.AddRange(result.ExecutionMessages.Select(error => error.Message));
         // With no errors or messages at all, one empty entry keeps the loops below producing a
         // line; an empty reason later becomes the unknown-error text.
         if (!result.CompilationErrors.Any() && !result.ExecutionErrors.Any() && !result.ExecutionMessages.Any())
         {
            errorList.Add(string.Empty);
         }

         // Results are FirmwareFailure,ProgramFailure,CommentsFailure,LogFailure,CpPostConfFailure ; FirmwareSucceeded,ProgramSucceded,CommentsSucceded,LogSucceded,CpPostConfSucceded
         object[] results = (object[])result.Result;
         // results[0] is read as a bitmask of options that failed and results[1] as a bitmask of
         // options never attempted after a failure. The per-option breakdown only runs when at
         // least one option failed; otherwise every error is reported against all requested
         // options.
         if (results != null && results.Count() >= 2 && (uint)results[0] != 0u)
         {
            List<MemoryOptionTypeEnum> optionList = Enum.GetValues(typeof(MemoryOptionTypeEnum)).Cast<MemoryOptionTypeEnum>().ToList();
            // An option is reported as succeeded only when it was requested in optionMask and
            // appears in neither the failed mask nor the not-attempted mask. For example, mask
            // 0b0111 with failed 0b0010 and not-attempted 0b0100 reports only bit 0b0001 as a
            // success.
            foreach (MemoryOptionTypeEnum option in optionList.Where(option => (optionMask & (uint)option) != 0u && ((uint)results[0] & (uint)option) == 0u && ((uint)results[1] & (uint)option) == 0u))
            {
               AddReportLineForOption(actionType, option, true);
            }

            // The break limits the error lines to the first failed option in enum order, so each
            // collected error is attached once, to that option only, and later failed bits get no
            // line.
            foreach (MemoryOptionTypeEnum option in optionList.Where(option => ((uint)results[0] & (uint)option) != 0u))
            {
               foreach (string error in errorList)
               {
                  AddReportLineForOption(actionType, option, false, error);
               }

               break;
            }

            // Options skipped because an earlier step failed are reported with a generic reason
            // instead of the collected errors.
            foreach (MemoryOptionTypeEnum option in optionList.Where(option => ((uint)results[1] & (uint)option) != 0u))
            {
               AddReportLineForOption(actionType, option, false, LocalizationResources.PreviousOperationFailed);
            }
         }
         else
         {
            foreach (string error in errorList)
            {
               AddReportLineForAllOptions(actionType, false, locationFileType, actionOnFirmware, actionOnProgram, actionOnMemories, actionOnLogFile, actionOnPostConf, error, true);
            }
         }
      }

      /// <summary>
      /// Adds the report line for all options.
      /// </summary>
      /// <param name="actionType">Type of the action.</param>
      /// <param name="succeded">if set to <c>true</c> [succeded].</param>
      /// <param name="locationFileType">Type of the location file.</param>
      /// <param name="actionOnFirmware">if set to <c>true</c> [action on firmware].</param>
      /// <param name="actionOnProgram">if set to <c>true</c> [action on program].</param>
      /// <param name="actionOnMemories">if set to <c>true</c> [action on memories].</param>
      /// <param name="actionOnLogFile">if set to <c>true</c> [action on log file].</param>
      /// <param name="actionOnPostConf">if set to <c>true</c> [action on post conf].</param>
      /// <param name="reason">The reason.</param>
      /// <param name="onlyCompiloActions">if set to <c>true</c> [only compilo actions].</param>
      protected void AddReportLineForAllOptions(MemoryActionTypeEnum actionType, bool succeded, LocationFileTypeEnum locationFileType, bool actionOnFirmware, bool actionOnProgram, bool actionOnMemories, bool actionOnLogFile, bool actionOnPostConf, string reason = "", bool onlyCompiloActions = true)
      {
         if (actionOnFirmware)
         {
            // Firmware is reported only for file locations unless onlyCompiloActions is false.
            if (locationFileType == LocationFileTypeEnum.FileLocation || !onlyCompiloActions)
            {
               AddReportLineForOption(actionType, MemoryOptionTypeEnum.FirmwareFile, succeded, (!succeded && string.IsNullOrEmpty(reason)) ? LocalizationResources.UnknownError : reason);
            }
         }

         if (actionOnProgram)
         {
            AddReportLineForOption(actionType, MemoryOptionTypeEnum.Program, succeded, (!succeded && string.IsNullOrEmpty(reason)) ? LocalizationResources.UnknownError : reason);
         }

         if (actionOnMemories)
         {
            // Memories are reported for file locations, for uploads, or whenever
            // onlyCompiloActions is false.
            if (locationFileType == LocationFileTypeEnum.FileLocation || actionType == MemoryActionTypeEnum.Upload || !onlyCompiloActions)
            {
               AddReportLineForOption(actionType, MemoryOptionTypeEnum.Memories, succeded, (!succeded && string.IsNullOrEmpty(reason)) ? LocalizationResources.UnknownError : reason);
            }
         }

         if (actionOnLogFile)
         {
            AddReportLineForOption(actionType, MemoryOptionTypeEnum.Log, succeded, (!succeded && string.IsNullOrEmpty(reason)) ? LocalizationResources.UnknownError : reason);
         }

         // Post configuration is never reported here for a memory backup.
         if (actionOnPostConf && actionType != MemoryActionTypeEnum.BackupMemories)
         {
            AddReportLineForOption(actionType, MemoryOptionTypeEnum.CpPostConfig, succeded, (!succeded && string.IsNullOrEmpty(reason)) ? LocalizationResources.UnknownError : reason);
         }
      }

      /// <summary>
      /// Adds the report line for option.
      /// </summary>
      /// <param name="actionType">Type of the action.</param>
      /// <param name="target">The target.</param>
      /// <param name="succeded">if set to <c>true</c> [succeded].</param>
      /// <param name="reason">The reason.</param>
      protected void AddReportLineForOption(MemoryActionTypeEnum actionType, MemoryOptionTypeEnum target, bool succeded, string reason = "")
      {
         string deviceName = string.Empty;
         // The action type is changed before the resource lookup so the label matches an upload.
         if (actionType == MemoryActionTypeEnum.BackupMemories && target == MemoryOptionTypeEnum.CpPostConfig)
         {
            // Post configuration during memory backup is reported as an upload
            actionType = MemoryActionTypeEnum.Upload;
         }

         // Resource keys are built from the enum names, so renaming an enum member needs a
         // matching resource key.
         string actionName = LocalizationResources.ResourceManager.GetString("lblMemMgt" + actionType);
         string targetName = LocalizationResources.ResourceManager.GetString("lblMemMgt" + target);

         // deviceName is always empty at this point, so the quoting below never runs and the
         // format strings receive an empty device name.
         if (!string.IsNullOrEmpty(deviceName))
         {
            deviceName = "\"" + deviceName + "\"";
         }

         DeviceMessageLevel messageLevel = DeviceMessageLevel.Information;
         string report = string.Empty;
         // A success line never carries a reason, even when one is passed in.
         if (succeded)
         {
            reason = string.Empty;
            messageLevel = DeviceMessageLevel.Information;
            report = string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        LocalizationResources.lblMemMgtSucceeded,
                        actionName,
                        targetName,
                        deviceName);
         }
         else
         {
            if (string.IsNullOrEmpty(reason))
            {
               reason = LocalizationResources.UnknownError;
            }

            messageLevel = DeviceMessageLevel.Error;
            report = string.Format(
                                          System.Globalization.CultureInfo.CurrentCulture,
                                          LocalizationResources.lblMemMgtUnsuccessful,
                                          actionName,
                                          targetName,
                                          deviceName);            
         }

         // Trimming removes the spacing left by the empty device name before the first letter is
         // capitalized.
         report = report.Trim().CapitalizeFirstLetter();

         // Display reason if it is set
         if (!string.IsNullOrEmpty(reason))
         {
            report = report + CommonResources.LocalizationResources.Colon + reason;
         }

         // Lines build up in a static list that is shared by every instance and never cleared
         // here, so reports from earlier actions remain until something clears it.
         _reportValues.Add(new ReportMessage(messageLevel, report, true));
      }


      #endregion Code Generator Service

      #region CSV

      /// <summary>
      /// Checks if a record is an empty line.
      /// </summary>
      /// <param name="record">The record.</param>
      /// <returns>True if empty line.</returns>
      protected bool EmptyCsvLine(CsvRecord record)
      {
         if (record == null)
         {
            return true;
         }

         // A blank CSV line parses as a single empty field; a null record is treated the same way.
         return (record.Fields.Count == 1 && string.IsNullOrEmpty(record.Fields[0].Value));
      }
      #endregion

      #region Report Process

      /// <summary>
      /// Displays the report.
      /// </summary>
      protected void DisplayReport()
      {
         bool appearsErrorOrWarning = false;
         // Messages are printed in the order they were added, each prefixed with its level name.
         foreach (ReportMessage reportValue in _reportValues)
         {
            switch (reportValue.Level)
            {
               case DeviceMessageLevel.Error:
                  Util.DisplaySubError(reportValue.Level + ": " + reportValue.Message, _logger, true);
                  appearsErrorOrWarning = true;
                  break;
               case DeviceMessageLevel.Warning:
                  Util.DisplaySubWarning(reportValue.Level + ": " + reportValue.Message, _logger, true);
                  appearsErrorOrWarning = true;
                  break;
               default:
                  Util.DisplaySubAction(reportValue.Level + ": " + reportValue.Message, _logger, true);
                  break;
            }
         }

         // The closing hint is printed once, and only when at least one error or warning line was
         // shown.
         if (appearsErrorOrWarning)
         {
            // Inform customer about log file existance/location
            Util.DisplaySubWarning("Errors have occured during action.", _logger, true);
            Util.DisplaySubWarning("See log file for more information.", _logger, true);
         }
      }

      #endregion
   }
}
