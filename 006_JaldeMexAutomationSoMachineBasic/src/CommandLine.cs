namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.IO;

    /// <summary>
    /// Parses arguments of the form prefix-plus-value with no space, for example "-fscript.txt".
    /// There are four options: -c, -f, -l and -h.
    /// </summary>
    public class CommandLine
    {
        #region constants
        /// <summary>
        /// The dictionary values use these flags to mark whether an option is mandatory.
        /// </summary>
        private const bool Require = true;

        private const bool Optional = false;

        public const string CommunicationTypeCommandPrefix = "-c";

        public const string ScriptCommandPrefix = "-f";

        public const string LogFileCommandPrefix = "-l";

        public const string helpCommandPrefix = "-h";

        /// <summary>
        /// Every option prefix is exactly this many characters long. GetCommandIdFromArg and
        /// GetCommandValueFromArg split each argument at this point.
        /// </summary>
        public const int positionCommandPrefix = 2;

        public const string ErrorMessageBadCommand = "Bad Command: ";

        public const string ErrorMessageCommandRequired = "Command required:";

        public const string ErrorMessageCommandWithNoValue = "Command {0} requires parameter(s)";

        public const string ErrorMessageNoScriptFile = "Error: the script file {0} doesn't exist";

        public readonly string transferToolName;

        private const string Empty = "";
        #endregion

        #region public properties

        public bool Help { get; private set; }

        #endregion

        #region internal variables

        public string communicationTypeCommand;

        public string scriptCommand;

        public string logfileCommand;

        public Dictionary<string, bool> validCommandLines;

        public List<string> scriptsCommands;

        #endregion

        public CommandLine(string name) {
            transferToolName = name;
            // create dictionnary
            validCommandLines = new Dictionary<string, bool>();
            validCommandLines.Add(CommunicationTypeCommandPrefix, Optional);
            validCommandLines.Add(ScriptCommandPrefix, Require);
            validCommandLines.Add(LogFileCommandPrefix, Optional);
            validCommandLines.Add(helpCommandPrefix, Optional);
            scriptsCommands = new List<string>();
        }

        public void CheckCommand(string[] args)
        {
            // check all args are valid
            var badAssignments = new List<string>();
            // skip the checks when help is requested
            if (IsCommandMissing(args, helpCommandPrefix))
            {
                foreach (var arg in args)
                {
                    var commandId = this.GetCommandIdFromArg(arg);
                    if (!validCommandLines.ContainsKey(commandId))
                    {
                        badAssignments.Add(commandId);
                    }
                }
                if (badAssignments.Count() > 0)
                {
                    var message = ErrorMessageBadCommand + string.Join(" ", badAssignments);
                    throw new CommandLineException(message);
                }
                badAssignments.Clear();

                // check mandatory commands are in args 
                foreach (var command in validCommandLines)
                {
                    bool required = command.Value;
                    if (required)
                    {
                        // required command is missing from args
                        if (args == null || args.Length == 0 || IsCommandMissing(args, command.Key))
                        {
                            badAssignments.Add(command.Key);
                        }
                    }
                }
                if (badAssignments.Count() > 0)
                {
                    var message = ErrorMessageCommandRequired + string.Join(" ", badAssignments);
                    throw new CommandLineException(message);
                }
            }
        }

        /// <summary>
        /// returns true if the command is not found in args
        /// </summary>
        /// <param name="args"></param>
        /// <param name="command"></param>
        /// <returns></returns>
        private bool IsCommandMissing(string[] args, string command)
        {
            return (args.Where(arg => GetCommandIdFromArg(arg) == command)).Count() == 0;
        }

        /// <summary>
        /// extract each command and its value
        /// save it in a structure
        /// </summary>
        /// <param name="args"></param>
        public void SetCommand(string[] args)
        {
            // A repeated option overwrites the earlier value, so the last occurrence wins.
            foreach (var arg in args)
            {
                string commandId = GetCommandIdFromArg(arg);
                string commandValue = GetCommandValueFromArg(arg);
                // Any option except -h throws when no value follows the prefix. An unknown prefix
                // that carries a value passes through without effect.
                CheckValue(commandId, commandValue);
                switch (commandId)
                {
                    case CommunicationTypeCommandPrefix:
                        communicationTypeCommand = commandValue;
                        break;
                    case ScriptCommandPrefix:
                        scriptCommand = commandValue;
                        break;
                    case LogFileCommandPrefix:
                        logfileCommand = commandValue;
                        break;
                    case helpCommandPrefix:
                        Help = true;
                        break;
                }
            }
        }

        /// <summary>
        /// check commandValue is not empty for commands expecting a value
        /// </summary>
        /// <param name="commandId"></param>
        /// <param name="commandValue"></param>
        private void CheckValue(string commandId, string commandValue)
        {
            // Only -h may appear bare, as in "-h".
            if (string.IsNullOrEmpty(commandValue) && (commandId != helpCommandPrefix))
            {
                throw new CommandLineException(string.Format(ErrorMessageCommandWithNoValue, commandId));
            }
        }

        public string GetCommandIdFromArg(string arg)
        {
            // Arguments shorter than a prefix map to "", which is never a valid key in
            // validCommandLines.
            if ((arg == null) || (arg.Length < 2))
            {
                return Empty;
            }
            // The id is lower-cased, so "-F" is treated the same as "-f".
            return arg.Substring(0, 2).ToLower();
        }

        public string GetCommandValueFromArg(string arg)
        {
            if ((arg == null) || (arg.Length <= 2))
            {
                return Empty;
            }
            // The value is lower-cased as well. For example, "-fScripts\My.txt" yields
            // "scripts\my.txt", and "-cUSB" yields "usb", the form PrepareCommunicationType
            // expects for USB.
            return arg.Substring(2, arg.Length - 2).ToLower();
        }

        public Dictionary<string, bool> ValidCommandLines 
        { 
            get
            {
                return validCommandLines;
            } 
        }

        public void DisplayHelp()
        {
            var displayList = new List<string>();

            displayList.Add("Usage: " + transferToolName + " [Parameters]... ");
            displayList.Add("Supported options:");

            displayList.Add("");
            displayList.Add(ScriptCommandPrefix + "<file path>");
            displayList.Add("    This option is mandatory.");
            displayList.Add("    Provides the script file to execute");
            displayList.Add("    If file path contains space, use double quotes.");
            displayList.Add("    If file path isn't an absolute path, the file path points to a file relative to the " + transferToolName);
            displayList.Add("    Example relative path: " + transferToolName + " "+ ScriptCommandPrefix + "scripts" + Path.DirectorySeparatorChar + "myscript.txt");

            displayList.Add("");
            displayList.Add(CommunicationTypeCommandPrefix + "USB");
            displayList.Add("    This option is optional.");
            displayList.Add("    Instructs to connect via USB when connection is needed");

            displayList.Add("");
            displayList.Add(LogFileCommandPrefix + "<log file path>");
            displayList.Add("    This option is optional.");
            displayList.Add("    Duplicates all mesages to the provided log file");
            displayList.Add("    If log file path contains blank, use double quotes.");
            displayList.Add("    If log file path isn't an absolute path, the file path points to a file relative to the " + transferToolName);
            displayList.Add("    Example relative path: " + transferToolName + " " + LogFileCommandPrefix + "log" + Path.DirectorySeparatorChar + "script.log");

            displayList.Add("");
            displayList.Add(helpCommandPrefix);
            displayList.Add("    This option is optional.");
            displayList.Add("    Displays the present Help");

            Util.DisplayList(displayList, null, true);
        }
    }
}
