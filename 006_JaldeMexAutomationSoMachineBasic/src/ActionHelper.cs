namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
   #region Using Directives

   using System;
   using System.Collections.Generic;
   using System.Globalization;
   using System.IO;
   using System.Linq;
   using CommonServiceLocator;
   using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
   using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
   using JaldeMex.Automation.SoMachineBasic.Business.Helpers.Files.Readers.CsvGrammar;
   using JaldeMex.Automation.SoMachineBasic.CodeGeneratorService;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.ManagementLevel;
   using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Utils;
   using JaldeMex.Automation.SoMachineBasic.Entities.PLCObjects.MemoryManagement;
   using JaldeMex.Automation.SoMachineBasic.PersistenceLayer;
   using JaldeMex.Automation.SoMachineBasic.TransfertTool.Data;

   #endregion Using Directives

   /// <summary>
   /// The transfer engine: each script sub-action (open, prepare, connect, transfer, disconnect)
   /// as one call that logs its failure and answers true when it succeeded. The transfers leave
   /// report lines that are shown at their end.
   /// </summary>
   public class ActionHelper : ActionBase
   {
      private ConnectionController connectionController;

      private MemoryManagementController memoryManagementController;

      /// <summary>
      /// The folder of the script: relative paths of its actions start there.
      /// </summary>
      public string AbsoluteDirectoryPath { get; set; }

      /// <summary>
      /// Takes the services from the locator and builds the controller link on the console views.
      /// </summary>
      public void Init()
      {
         InitServices();
         connectionController = new ConnectionController(new ConnectionConsoleReport());
         memoryManagementController = new MemoryManagementController(new MemoryManagementConsoleReport(), connectionController);
      }

      public void ResetReport()
      {
         _reportValues.Clear();
      }

      /// <summary>
      /// Works on the current project, at the given management level, for the given CPU.
      /// </summary>
      public bool OpenProject(string cpuReference, ManagementLevel level)
      {
         return Run("OpenProject", () =>
         {
            if (Project == null || string.IsNullOrEmpty(cpuReference))
            {
               throw new InvalidOperationException("No project open for a CPU");
            }
            ManagementLevelService.Load(level);
         });
      }

      public bool PrepareConnectUsb(ConnectionUsb connection)
      {
         return Run("PrepareConnectUsb", () => connectionController.PrepareUsb(connection.SymbolicName, int.Parse(connection.Timeout, CultureInfo.InvariantCulture), connection.UnitId));
      }

      internal bool PrepareConnectCom(ConnectionSerial connection)
      {
         return Run("PrepareConnectCom", () => connectionController.PrepareSerial(connection.PortNumber));
      }

      internal bool PrepareConnectEthernet(ConnectionEthernet connection)
      {
         return Run("PrepareConnectEthernet", () => connectionController.PrepareEthernet(connection.IpAddress));
      }

      public bool Connect()
      {
         return Run("Connect", () => connectionController.Connect());
      }

      public bool Disconnect()
      {
         return Run("Disconnect", () => connectionController.Disconnect());
      }

      /// <summary>
      /// A protected application is replaced only after its password is given.
      /// </summary>
      public bool CheckDownloadProtection()
      {
         return CheckPassword();
      }

      /// <summary>
      /// A protected application is read only after its password is given.
      /// </summary>
      public bool CheckUploadProtection()
      {
         return CheckPassword();
      }

      /// <summary>
      /// Sends a project file to the controller; a file that is no project is refused.
      /// </summary>
      public bool Download(string projectFile)
      {
         ActionResult result = null;
         bool succeeded = Run("Download", () =>
         {
            string path = ResolvePath(projectFile);
            byte[] image = File.ReadAllBytes(path);
            ServiceLocator.Current.GetInstance<IProjectPersistence>().Load(image);
            result = memoryManagementController.Download(image);
         });
         return Report(MemoryActionTypeEnum.Download, MemoryOptionTypeEnum.Program, result, succeeded);
      }

      /// <summary>
      /// Saves the controller's project to a file, through the temporary folder.
      /// </summary>
      public bool Upload(string projectFile)
      {
         ActionResult result = null;
         bool succeeded = Run("Upload", () =>
         {
            byte[] image;
            result = memoryManagementController.Upload(out image);
            if (result.Succeeded)
            {
               ServiceLocator.Current.GetInstance<IProjectPersistence>().Load(image);
               CreateDirectoryTree(Path.GetDirectoryName(TemporaryUploadFilePath));
               File.WriteAllBytes(TemporaryUploadFilePath, image);
               Util.MoveFile(TemporaryUploadFilePath, ResolvePath(projectFile));
            }
         });
         return Report(MemoryActionTypeEnum.Upload, MemoryOptionTypeEnum.Program, result, succeeded);
      }

      /// <summary>
      /// Saves the controller's memory bits and words of the given ranges ("-1" for none) to a
      /// CSV file, one "address,value" line each (%M3,1 or %MW0,123).
      /// </summary>
      public bool BackupMemories(string csvFile, string firstBit, string lastBit, string firstWord, string lastWord)
      {
         ActionResult result = null;
         bool succeeded = Run("BackupMemories", () =>
         {
            List<Tuple<bool, int, int>> values;
            result = memoryManagementController.BackupMemories(ParseAddress(firstBit), ParseAddress(lastBit), ParseAddress(firstWord), ParseAddress(lastWord), out values);
            if (result.Succeeded)
            {
               CreateDirectoryTree(Path.GetDirectoryName(TemporaryBackupMemoriesFilePath));
               File.WriteAllLines(TemporaryBackupMemoriesFilePath, values.Select(value => MemoryAddress.Format(value.Item1, value.Item2) + CsvReader.DefaultSeparator + value.Item3.ToString(CultureInfo.InvariantCulture)));
               Util.MoveFile(TemporaryBackupMemoriesFilePath, ResolvePath(csvFile));
            }
         });
         return Report(MemoryActionTypeEnum.BackupMemories, MemoryOptionTypeEnum.Memories, result, succeeded);
      }

      /// <summary>
      /// Writes to the controller the memories of a CSV file (as BackupMemories writes it) that
      /// lie in the given ranges; the other lines are left out, blank lines skipped, and a line
      /// that is no "address,value" fails the restore before anything is written.
      /// </summary>
      public bool RestoreMemories(string csvFile, string firstBit, string lastBit, string firstWord, string lastWord)
      {
         ActionResult result = null;
         bool succeeded = Run("RestoreMemories", () =>
         {
            int fromBit = ParseAddress(firstBit), toBit = ParseAddress(lastBit);
            int fromWord = ParseAddress(firstWord), toWord = ParseAddress(lastWord);
            var values = new List<Tuple<bool, int, int>>();
            int lineNumber = 0;
            foreach (CsvRecord record in CsvReader.ReadFile(ResolvePath(csvFile)))
            {
               lineNumber++;
               if (EmptyCsvLine(record))
               {
                  continue;
               }
               bool isWord;
               int address, value;
               if (record.Fields.Count != 2
                  || !MemoryAddress.TryParse(record.Fields[0].Value, out isWord, out address)
                  || !int.TryParse(record.Fields[1].Value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
               {
                  throw new InvalidDataException(string.Format("Line {0} of {1} is no memory value", lineNumber, csvFile));
               }
               bool inRange = isWord ? (fromWord >= 0 && address >= fromWord && address <= toWord) : (fromBit >= 0 && address >= fromBit && address <= toBit);
               if (inRange)
               {
                  values.Add(Tuple.Create(isWord, address, value));
               }
            }
            result = memoryManagementController.RestoreMemories(values);
         });
         return Report(MemoryActionTypeEnum.RestoreMemories, MemoryOptionTypeEnum.Memories, result, succeeded);
      }

      /// <summary>
      /// Sends a firmware file to the controller over a link of its own (the Update action opens
      /// no connection).
      /// </summary>
      public bool UpdateFirmware(string firmwareFile)
      {
         ActionResult result = null;
         bool succeeded = Run("UpdateFirmware", () =>
         {
            connectionController.Connect();
            try
            {
               result = memoryManagementController.UpdateFirmware(ResolvePath(firmwareFile));
            }
            finally
            {
               connectionController.Disconnect();
            }
         });
         return Report(MemoryActionTypeEnum.UpdateFirmware, MemoryOptionTypeEnum.FirmwareFile, result, succeeded);
      }

      public bool StopController()
      {
         ActionResult result = null;
         bool succeeded = Run("StopController", () => result = memoryManagementController.StopController());
         return succeeded && result.Succeeded;
      }

      private bool CheckPassword()
      {
         return Run("CheckPassword", () =>
         {
            string password = connectionController.Device.ApplicationPassword;
            if (password != null && Password.ReadPassword() != password)
            {
               throw new UnauthorizedAccessException("Wrong application password");
            }
         });
      }

      /// <summary>
      /// Adds the report lines of a transfer and shows the report; true when it succeeded.
      /// </summary>
      private bool Report(MemoryActionTypeEnum actionType, MemoryOptionTypeEnum option, ActionResult result, bool succeeded)
      {
         if (result == null)
         {
            // The transfer failed before reaching the controller: its exception was logged.
            result = new ActionResult();
            succeeded = false;
         }
         succeeded = succeeded && result.Succeeded;
         bool onFirmware = option == MemoryOptionTypeEnum.FirmwareFile;
         bool onProgram = option == MemoryOptionTypeEnum.Program;
         bool onMemories = option == MemoryOptionTypeEnum.Memories;
         if (succeeded)
         {
            AddReportLineForAllOptions(actionType, true, LocationFileTypeEnum.FileLocation, onFirmware, onProgram, onMemories, false, false);
         }
         else
         {
            AddReportLineForEachError(actionType, result, LocationFileTypeEnum.FileLocation, (uint)option, onFirmware, onProgram, onMemories, false, false);
         }
         DisplayReport();
         return succeeded;
      }

      private string ResolvePath(string path)
      {
         return Util.IsRelativePath(path) && AbsoluteDirectoryPath != null ? Path.Combine(AbsoluteDirectoryPath, path) : path;
      }

      private static int ParseAddress(string address)
      {
         return int.Parse(address, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
      }

      private static bool Run(string name, Action action)
      {
         try
         {
            action();
            return true;
         }
         catch (Exception exception)
         {
            Util.DisplaySubError(name + ": " + exception.Message, _logger, true);
            return false;
         }
      }
   }
}
