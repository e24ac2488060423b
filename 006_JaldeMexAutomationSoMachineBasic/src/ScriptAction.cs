namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    #region NameSpaces

    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;

    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.Connection.ViewModel;
    using JaldeMex.Automation.SoMachineBasic.Business.Controllers.ModuleCommissioning.MemoryManagement;
    using JaldeMex.Automation.SoMachineBasic.Business.Helpers;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Connection;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
    using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.USB;
    using JaldeMex.Automation.SoMachineBasic.Entities;
    using JaldeMex.Automation.SoMachineBasic.TransfertTool.Data;

    #endregion

    /// <summary>
    /// Reads a script of one action per line and runs each one by calling the public method of the
    /// same name on this instance through reflection.
    /// </summary>
    public class ScriptAction
    {
        #region error messages

        public const string ErrorMessageNoScriptFile = "Error: the script file {0} doesn't exist";

        public const string ErrorMessageEmptyScriptFile = "Error: the script file {0} is empty";

        public const string ErrorMessageActionUnknown = "Error: unknown Action";

        public const string ErrorMessageExecuteAction = "Error Execute Action: {0}";

        public const string ErrorMessageLackParametersForBackupRestore = "Invalid number of parameters for action 'Backup' or 'Restore'. Expecting parameters: typeMemory firstBit lastBit path";

        public const string ErrorMessageLackCommandAction = "Error a command {0} is lack";

        public const string ErrorMessageBadTypeMemories = "Unexpected memory type '{0}'. Expecting M or MW";

        public const string ErrorMessageSeveralItems = "Found Several actions {0}. Only One is authorized";

        #endregion

        #region others constants

        public const string BackupCommandPath = "PATH";

        public const string BackupCommandMemory = "M";

        public const string BackupCommandMemoryWord = "MW";

        public const string CommentInScriptAction = "#";

        public const char SeparatorInScriptAction = ' ';

        #endregion

        #region ActionList

        public const string BackupScriptAction = "Backup";

        public const string UploadScriptAction = "Upload";

        public const string UpdateScriptAction = "Update";

        public const string DownloadScriptAction = "Download";

        public const string RestoreScriptAction = "Restore";

        public const string OnErrorScriptAction = "Onerror";

        #endregion

        #region Communication Type

        public const string ComunicationTypeUsb = "usb";

        public const string CommunicationTypeSerial = "serial";

        public const string CommunicationTypeEth = "ethernet";

        #endregion

        #region messages

        private const string MessageSuccess = "{0} OK";

        private const string MessageFail = "{0} NOK";

        #endregion

        #region private properties
        private ActionHelper actionHelper;
        private const int NbParametersForBackupRestore = 4;

        /// <summary>
        /// Marks the memory range (bits or words) that a Backup or Restore line does not target.
        /// </summary>
        private const string NoActionOnMemory = "-1";

        private static ILogger _logger = LoggerManager.Get(typeof(ScriptAction).FullName);

        public ConnectionController connectionController;

        public MemoryManagementController memoryManagementController;

        public Dictionary<string, bool> validCommandLines;

        public List<string> scriptsCommands;

        private List<string> possibleActions;
        
        private BackupRestoreParameter backupActionParameter;

        private BackupRestoreParameter restoreActionParameter;

        private string pathProjectSmbkName;

        private string pathFirmware;

        #endregion

        #region public properties

        public ProjectDescriptor CurrentProject
        {
            get
            {
                return SoMachineBasicContext.Instance.CurrentProject;
            }
        }

        private static void EmptyCallback(IAsyncResult ar)
        {
        }
        
        public string CommunicationType { get; set; }

        public string ScriptFile { get; set; }

        public bool IsOnError { get; set; }

        /// <summary>
        /// Defaults to stopping: the first failure is rethrown out of ManageException until an
        /// "Onerror CONT" line changes this.
        /// </summary>
        private bool isStopProcessOnError = true;

        /// <summary>
        /// The index matters: Onerror compares against element 0 ("CONT") to decide whether to keep
        /// going.
        /// </summary>
        private string[] onErrorValues = new string[] { "CONT", "STOP" };

        /// <summary>
        /// Shared result flag. Each sub-action overwrites it, and LoadAction reads it right after
        /// every step.
        /// </summary>
        public bool isProcessActionOk = true;

        #endregion

        #region public methods

        public ScriptAction()
        {
            _logger.LogDebug("Instantiate ScriptAction");
            scriptsCommands = new List<string>();
            // Top-level names accepted by CheckScriptActions. They must match, in the
            // capitalisation ExtractAction produces, the public methods that take a string[].
            possibleActions = new List<string>() { OnErrorScriptAction, RestoreScriptAction, BackupScriptAction, UploadScriptAction, DownloadScriptAction, UpdateScriptAction };
            actionHelper = new ActionHelper();
        }

        public void Init()
        {
            _logger.LogDebug("Init");
            actionHelper.Init();
        }
        
        public string ExtractAction(string scriptLine)
        {
            _logger.LogDebug("Call ExtractAction with parameter: " + scriptLine);
            // Lines reaching here are trimmed and non-empty, so the first token is non-empty and
            // First() below has a character to read.
            string action = scriptLine.Split(SeparatorInScriptAction)[0];
            _logger.LogDebug("extract script action " + action + " from line " + scriptLine);
            // Normalises the case so the name matches a method: "DOWNLOAD" or "download" becomes
            // "Download", and "onerror" becomes "Onerror".
            return action.First().ToString().ToUpper() + action.Substring(1).ToLower();
        }

        public List<string> ExtractParams(string scriptLine)
        {
            _logger.LogDebug("Call ExtractParams with parameter: " + scriptLine);
            List<string> parameters = new List<string>();
            // Only the text between the first pair of double quotes is kept as one parameter and
            // appended last. For example, 'Download "my proj.smbk"' gives ["my proj.smbk"]. Any
            // text after the closing quote is dropped.
            string mainScriptLine = scriptLine;
            string extraParameter = null;
            var splitLine = scriptLine.Split('"');
            if (splitLine.Length > 1)
            {
                mainScriptLine = splitLine[0].Trim();
                extraParameter = splitLine[1].Trim();
            }
            // Consecutive spaces produce empty entries, and these count as parameters, for example
            // in the four-parameter check for Backup and Restore.
            var parametersTab = mainScriptLine.Split(SeparatorInScriptAction);

            parameters.AddRange(parametersTab);
            //remove action name from list
            parameters.RemoveAt(0);

            if (extraParameter != null)
            {
                parameters.Add(extraParameter);
            }
            _logger.LogDebug("extract parameters:");
            Util.DisplaySubAction(parameters, _logger, false);
            return parameters;
        }

        public string ExtractParam(string scriptLine)
        {
            _logger.LogDebug("Call ExtractParam with parameter: " + scriptLine);
            var splitLine = scriptLine.Split(SeparatorInScriptAction);
            List<string> items = new List<string>(splitLine);
            string actionName = items[0];
            // Replace removes every occurrence of the action word, including any inside the
            // parameter text.
            string parameter = scriptLine.Replace(actionName, "").Trim();
            Util.DisplaySubAction(parameter, _logger, false);
            return parameter.Trim('"');
        }

        /// <summary>
        /// execute each script line as an action
        /// </summary>
        public void ExecuteScriptActions(List<string> scriptActionLines)
        {
            _logger.LogDebug("Call ExecuteScriptActions");
            foreach (var scriptLine in scriptActionLines)
            {
                string action = ExtractAction(scriptLine);
                List<string> parameters = ExtractParams(scriptLine);
                // Line parsing sits outside the try, so a parse exception is not routed through
                // ManageException and ignores the Onerror setting.
                try
                {
                    ExecuteAction(action, parameters);
                }
                catch (Exception e)
                {
                    ManageException("ExecuteAction", e);
                }
            }
        }
        public void ExecuteAction(string action, List<string> parameters)
        {
            Execute(action, "Execute action ", parameters);
        }

        public void ExecuteSubAction(string subAction, List<string> parameters)
        {
            Execute(subAction, "    Execute Sub Action ", parameters);
        }

        public void Execute(string action ,string message, List<string> parameters)
        {
            _logger.LogDebug("Call Execute with action {0} message {1} parameters {2}", action, message, Util.ListToString(parameters));
            Util.DisplayAction(message + " " + action, null, true);
            var methodName = action;
            var type = this.GetType();
            // GetMethod finds public methods only, and it matches the exact case of the name.
            var dynamicMethod = type.GetMethod(methodName);
            if (dynamicMethod == null)
            {
                ThrowError("Unknown Action: " + methodName);
            }
            // Top-level actions receive the whole parameter list as a single string[] argument.
            // Sub-actions are given null, so they must be parameterless methods.
            dynamicMethod.Invoke(this, parameters != null ? new string[][] { parameters.ToArray() } : null);
        }

        /// <summary>
        /// check that each script line is a known action
        /// </summary>
        public List<string> CheckScriptActions(List<string> actionLines)
        {
            _logger.LogDebug("Call CheckScriptActions with parameters {0}", Util.ListToString(actionLines));
            var errors = new List<string>();
            foreach (var scriptLine in actionLines)
            {
                string action = ExtractAction(scriptLine);
                if (!possibleActions.Contains(action))
                {
                    errors.Add("Error: unknown Action: " + action);
                }
            }
            return errors;
        }

        public List<string> ReadScriptActions()
        {
            _logger.LogDebug("Call ReadScriptActions from file {0}", this.ScriptFile);
            List<string> actionLines = null;
            Util.DisplayAction("Extract script actions from file " + ScriptFile, null, true);
            actionLines = new List<string>();
            // Lines that are blank after trimming, and lines starting with "#", are skipped. Every
            // other line becomes one action.
            using (StreamReader sr = new StreamReader(ScriptFile))
            {
                string scriptLine = "";
                while (!sr.EndOfStream)
                {
                    scriptLine = sr.ReadLine().Trim();
                    if (scriptLine.Length != 0)
                    {
                        if (!scriptLine.StartsWith(CommentInScriptAction))
                        {
                            _logger.LogDebug("Command: " + scriptLine, _logger);
                            actionLines.Add(scriptLine);
                        }
                    }
                }
            }
            // With stop-on-error active this throws. Otherwise an empty list is returned and the
            // caller runs nothing.
            if (actionLines.Count() == 0)
            {
                ManageException(String.Format(ErrorMessageEmptyScriptFile, ScriptFile));
            }
            return actionLines;
        }

        private BackupRestoreParameter ExtractBackupRestoreParams(string action, string[] parameters)
        {
            BackupRestoreParameter backupRestore = new BackupRestoreParameter();
            try
            {
                _logger.LogDebug("Call ExtractBackupRestoreParams from file {0}", action, Util.ArrayToString(parameters));
                // Expected order: memoryType first last path, for example "MW 0 99 words.csv". The
                // path is read from index 3.
                if (parameters.Count() != NbParametersForBackupRestore)
                {
                    ThrowError(ErrorMessageLackParametersForBackupRestore);
                }

                backupRestore.FilePath = parameters[3];

                // The type is matched case-insensitively ("m" and "mw" are accepted). The range
                // values are passed on as strings, unparsed.
                string memoryType = parameters[0].ToUpper();
                switch (memoryType)
                {
                    case BackupCommandMemory:
                        backupRestore.FirstMemoryBit = parameters[1];
                        backupRestore.LastMemoryBit = parameters[2];
                        backupRestore.FirstMemoryWord = NoActionOnMemory;
                        backupRestore.LastMemoryWord = NoActionOnMemory;
                        break;

                    case BackupCommandMemoryWord:
                        backupRestore.FirstMemoryWord = parameters[1];
                        backupRestore.LastMemoryWord = parameters[2];
                        backupRestore.FirstMemoryBit = NoActionOnMemory;
                        backupRestore.LastMemoryBit = NoActionOnMemory;
                        break;

                    default:
                        string message = String.Format(ErrorMessageBadTypeMemories, memoryType);
                        ThrowError(message);
                        break;
                }
            }
            catch (Exception e)
            {
                // Null tells Backup or Restore to skip its sub-actions. This only happens when
                // Onerror CONT is in effect, because otherwise ManageException rethrows.
                backupRestore = null;
                ManageException(String.Format(MessageFail, action), e);
            }
            return backupRestore;
        }

        private void ThrowError(string messageError, Exception error = null)
        {
            throw new ExecuteActionException(messageError, error);
        }
        
        public void Update(string[] parameters)
        {
            _logger.LogDebug("Call Update with parameters: {0}", Util.ArrayToString(parameters));
            pathFirmware = parameters[0];

            // No Connect or Disconnect step is listed here, unlike Download, Upload, Backup and
            // Restore.
            string[] subActions = { "OpenProject", "PrepareCommunicationType", "UpdateFirmware" };
            LoadAction(UpdateScriptAction, subActions);
        }

        /// <summary>
        /// Runs sub-actions in order and stops at the first one that leaves isProcessActionOk
        /// false. Before throwing it issues a Disconnect so the controller link is not left open.
        /// </summary>
        private void LoadAction(string action, string[] subActions) 
        {
            _logger.LogDebug("Call LoadAction {0} with subActions {1}", action, Util.ArrayToString(subActions));
            try
            {
                Util.DisplaySubAction("Execute subActions: ", _logger, false);
                Util.DisplaySubAction(subActions, _logger, false);
                foreach(var subAction in subActions) {
                    ExecuteSubAction(subAction, null);
                    Util.DisplayMessage(isProcessActionOk, subAction, null);
                    if (!isProcessActionOk) {
                        var message = subAction + " unsuccessful";
                        // Disconnect overwrites isProcessActionOk with its own result.
                        ExecuteSubAction("Disconnect", null);
                        ThrowError(message);
                    }
                }
                if (isProcessActionOk)
                {
                    Util.DisplaySubSuccess(String.Format(MessageSuccess, action), null, true);
                }
            }
            catch (Exception e)
            {
                // The ExecuteActionException thrown above is caught here, so whether the script
                // continues depends only on isStopProcessOnError.
                ManageException(String.Format(MessageFail, action), e);
            }
        }

        public void Download(string[] parameters)
        {
            _logger.LogDebug("Call Download with parameters: {0}", Util.ArrayToString(parameters));
            pathProjectSmbkName = parameters[0];

            // The order matters: the project and the link must be prepared and connected before
            // the protection check and the transfer, and Disconnect comes last.
            string[] subActions = { "OpenProject", "PrepareCommunicationType", "Connect", "CheckDownloadProtection", "SaveProgramPcToPlc", "Disconnect" };
            LoadAction(DownloadScriptAction, subActions);
        }

        public void Upload(string[] parameters)
        {
            _logger.LogDebug("Call Upload with parameters: {0}", Util.ArrayToString(parameters));
            pathProjectSmbkName = parameters[0];

            string[] subActions = { "OpenProject", "PrepareCommunicationType", "Connect", "CheckUploadProtection", "SaveProgramPlctoPc", "Disconnect" };
            LoadAction(UploadScriptAction, subActions);
        }
        
        public void Backup(string[] parameters)
        {
            _logger.LogDebug("Call Backup with parameters: {0}", Util.ArrayToString(parameters));
            backupActionParameter = ExtractBackupRestoreParams(BackupScriptAction, parameters);
            if (backupActionParameter != null)
            {
                string[] subActions = { "OpenProject", "PrepareCommunicationType", "Connect", "BackupMemories", "Disconnect" };
                LoadAction(BackupScriptAction, subActions);
            }
        }

        public void Restore(string[] parameters)
        {
            _logger.LogDebug("Call Restore with parameters: {0}", Util.ArrayToString(parameters));
            restoreActionParameter = ExtractBackupRestoreParams(RestoreScriptAction, parameters);
            if (restoreActionParameter != null)
            {
                string[] subActions = { "OpenProject", "PrepareCommunicationType", "Connect", "RestoreMemories", "Disconnect" };
                LoadAction(RestoreScriptAction, subActions);
            }
        }

        public void RestoreMemories()
        {
            _logger.LogDebug("Call RestoreMemories");
            isProcessActionOk = actionHelper.RestoreMemories(restoreActionParameter.FilePath, restoreActionParameter.FirstMemoryBit, restoreActionParameter.LastMemoryBit, restoreActionParameter.FirstMemoryWord, restoreActionParameter.LastMemoryWord);
        }

        public void BackupMemories()
        {
            _logger.LogDebug("Call BackupMemories");
            isProcessActionOk = actionHelper.BackupMemories(backupActionParameter.FilePath, backupActionParameter.FirstMemoryBit, backupActionParameter.LastMemoryBit, backupActionParameter.FirstMemoryWord, backupActionParameter.LastMemoryWord);
        }

        public void UpdateFirmware()
        {
            _logger.LogDebug("Call UpdateFirmware");
            isProcessActionOk = actionHelper.UpdateFirmware(pathFirmware);
        }

        public void StopController()
        {
            _logger.LogDebug("Call StopController");
            isProcessActionOk = actionHelper.StopController();
        }

        public void OpenProject()
        {
            // Clears the report at the start of every load sequence, because each sequence begins
            // with OpenProject.
            actionHelper.ResetReport();
            _logger.LogDebug("Call OpenProject");
            string cpuReference = CurrentProject.HardwareConfiguration.Plc.Cpu.Reference;
            Common.CommonCore.ManagementLevel.ManagementLevel level = CurrentProject.ManagementLevel;
            isProcessActionOk = actionHelper.OpenProject(cpuReference, level);
        }

        public void PrepareCommunicationType()
        {
            _logger.LogDebug("Call PrepareCommunicationType");

            // Matches exact case only. An unmatched value leaves isProcessActionOk unchanged from
            // the previous sub-action.
            switch (CommunicationType)
            {
                case ComunicationTypeUsb:
                    ConnectionUsb connectionUsb = this.getParametersForConnectionUsb();
                    isProcessActionOk = actionHelper.PrepareConnectUsb(connectionUsb);
                    break;
                case CommunicationTypeSerial:
                    ConnectionSerial connectionSerial = new ConnectionSerial();
                    isProcessActionOk = actionHelper.PrepareConnectCom(connectionSerial);
                    break;
                case CommunicationTypeEth:
                    ConnectionEthernet connectionEthernet = new ConnectionEthernet();
                    isProcessActionOk = actionHelper.PrepareConnectEthernet(connectionEthernet);
                    break;
            }
        }

        public ConnectionUsb getParametersForConnectionUsb() 
        {
            _logger.LogDebug("Call ConnectionUsb");
            var connectionUsb = new ConnectionUsb();
            connectionUsb.Project = CurrentProject;
            var productToSearch = new List<Tuple<int, int>> {
                    UsbDeviceIdentification.M221Controller,
                    UsbDeviceIdentification.Me100Controller,
                    UsbDeviceIdentification.Me200Controller,
                    };

            // Takes the first matching controller found. When several are attached, which one is
            // used depends on the enumeration order.
            UsbCpuViewModel availableDevice = (UsbDeviceEnumerator.ListAvailable(productToSearch)).FirstOrDefault();

            if (availableDevice == null)
            {
                ThrowError("No USB device found");
            }

            connectionUsb.SymbolicName = availableDevice.Key;

            // Add Unit Id and use timeout depending of machine
            string Timeout = ConnectionHelper.GetUmasMaxTimeoutWithOffset().ToString();
            connectionUsb.Timeout = Timeout;
            // Supplied because the connection carries a callback. This one does nothing.
            connectionUsb.Callback = new AsyncCallback(EmptyCallback);
            connectionUsb.UnitId = CurrentProject.GlobalProperties.UnitId;
            return connectionUsb;
        }

        public void Connect()
        {
            _logger.LogDebug("Call Connect");
            isProcessActionOk = actionHelper.Connect();

        }

        public void Disconnect()
        {
            _logger.LogDebug("Call Disconnect");
            isProcessActionOk = actionHelper.Disconnect();
        }

        public void CheckDownloadProtection()
        {
            // Reset before the check, so a previous step's failure does not carry over if the call
            // throws.
            isProcessActionOk = true;
            _logger.LogDebug("Call CheckDownloadProtection");
            isProcessActionOk = actionHelper.CheckDownloadProtection();
        }

        public void SaveProgramPcToPlc()
        {
            _logger.LogDebug("Call SaveProgramPcToPlc");
            isProcessActionOk = actionHelper.Download(pathProjectSmbkName);
        }

        public void CheckUploadProtection()
        {
            isProcessActionOk = true;
            _logger.LogDebug("Call CheckUploadProtection");
            isProcessActionOk = actionHelper.CheckUploadProtection();
        }

        public void SaveProgramPlctoPc()
        {
            _logger.LogDebug("Call SaveProgramPlctoPc");
            isProcessActionOk = actionHelper.Upload(pathProjectSmbkName);
        }

        public void Onerror(string[] parameters)
        {
            _logger.LogDebug("Execute an onError Action with parameters: {0}", Util.ArrayToString(parameters));
            // Any other shape of parameters, such as none, several or empty, is ignored silently
            // and keeps the current mode.
            if (parameters != null && parameters.Length == 1 && !String.IsNullOrEmpty(parameters[0]))
            {
                var value = parameters[0].ToUpper();
                if (!onErrorValues.Contains(value)) {
                    Util.DisplaySubWarning("Bad value '" + value + "'", _logger, true);
                    return;
                }
                var onErrorValueContinue = onErrorValues[0];
                _logger.LogInfo("detect an 'onerror {0}': all actions are processing even if an action is unsuccessful", value);	
                Util.DisplaySubAction("Detect '" + value + "'", _logger, true);
                // Only "CONT" switches to continuing; "STOP" sets stop mode back on. The mode
                // applies from this line onward, since lines run in script order.
                isStopProcessOnError = (value != onErrorValueContinue);
            }

        }
        #endregion

        #region Private functions

       
        private void ManageException(string message, Exception error = null)
        {
            Exception parent = null;
            if (error != null)
            {
                // Reflection's Invoke wraps exceptions from the called method in a
                // TargetInvocationException, so the inner exception carries the useful message and
                // stack trace.
                parent = error.InnerException != null ? error.InnerException : error;
                var trace = parent.StackTrace;
                Util.DisplaySubError(parent.Message, _logger, true);
                if (trace != null)
                {
                    Util.DisplayError(trace, _logger, false);
                }
            };
            // Set on every failure, even in continue mode, so the outcome of the whole run can
            // still be reported as failed.
            IsOnError = true;
            Util.DisplaySubError(message, null, true);
            if (isStopProcessOnError)
            {
                // Rethrows as ExecuteActionException, with the unwrapped exception as the inner
                // cause.
                ThrowError(message, parent);
            }
        }

        public void InitCommunicationType(string communicationTypeCommand)
        {
            _logger.LogInfo("InitCommunicationType");
            // default value
            CommunicationType = ComunicationTypeUsb;

            if (communicationTypeCommand != null)
            {
                CommunicationType = communicationTypeCommand;
                _logger.LogInfo("set CommunicationType with value come from command line");
            }
            _logger.LogInfo("CommunicationType " + CommunicationType);
        }

        public void InitScriptFile(string scriptFile)
        {
            _logger.LogInfo("InitScriptFile");

            CheckScriptCommandPath(scriptFile);

            ScriptFile = scriptFile;
            _logger.LogInfo("ScriptFile " + ScriptFile);

            // actions with relative path can be executed
            actionHelper.AbsoluteDirectoryPath = Util.ExtractAbsolutePathDirectory(scriptFile);

            _logger.LogInfo("Extract relative path " + actionHelper.AbsoluteDirectoryPath + " from scriptFile");
        }

        public void CheckScriptCommandPath(string scriptFile)
        {
            if (!File.Exists(scriptFile))
            {
                ManageException(String.Format(ErrorMessageNoScriptFile, scriptFile));
            }
        }
        #endregion
    }
}
