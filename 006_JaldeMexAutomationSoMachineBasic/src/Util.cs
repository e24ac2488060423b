#region using

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Utils;

#endregion

namespace JaldeMex.Automation.SoMachineBasic.TransfertTool
{
    /// <summary>
    /// Console and log output helpers, plus file and path helpers, shared by the transfer tool.
    /// </summary>
    static class Util
    {
        /// <summary>
        /// The prefix the Sub display methods use to indent a line under its heading.
        /// </summary>
        public const string Margin = "    ";

        private static readonly Common.CommonCore.Log.ILogger _logger = Common.CommonCore.Log.LoggerManager.Get(typeof(Util).FullName);

        public static void DisplayAction(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            Display(message, logger, isDisplayConsole: isDisplayConsole);
        }

        public static void Title(string message)
        {
            TitleColor(message, ConsoleColor.Green);
        }

        public static void SubTitle(string message)
        {
            TitleColor(message, ConsoleColor.Green);
        }

        static void TitleColor(string message, ConsoleColor color = ConsoleColor.Green)
        {
            Console.ForegroundColor = color;
            Console.WriteLine(message);
            Console.ResetColor();
        }

        /// <summary>
        /// The console flag and the logger act on their own. With a null logger and
        /// isDisplayConsole false, nothing is output.
        /// </summary>
        public static void Display(string message, ILogger logger = null, bool isError = false, bool isDisplayConsole = true)
        {
            if (isDisplayConsole)
            {
                Console.WriteLine(message);
            }
            if (logger != null)
            {
                if (isError)
                {
                    logger.LogError(message);
                }
                else
                {
                    logger.LogInfo(message);
                }
            }
        }

        public static void DisplaySuccess(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            // The color is set before Display and reset after it, so only this line is colored.
            // The log entry itself carries no color.
            Console.ForegroundColor = ConsoleColor.Green;
            Display(message, logger, false, isDisplayConsole);
            Console.ResetColor();
        }

        public static void DisplaySubSuccess(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            DisplaySuccess(Margin + message, logger, isDisplayConsole);
        }

        public static void DisplayError(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            Console.ForegroundColor = ConsoleColor.Red;
            Display(message, logger, true, isDisplayConsole);
            Console.ResetColor();
        }

        public static void DisplaySubWarning(string message, ILogger logger = null, bool isDisplayConsole = true, bool insertLineBefore = false)
        {
            if (insertLineBefore && isDisplayConsole)
            {
                Console.WriteLine();
            }
            DisplayWarning(Margin + message, logger, isDisplayConsole);
        }

        public static void DisplayWarning(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            Console.ForegroundColor = ConsoleColor.Yellow;
            Display(message, logger, true, isDisplayConsole);
            Console.ResetColor();
        }

        public static void DisplaySubError(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            DisplayError(Margin + message, logger, isDisplayConsole);
        }

        public static void DisplaySubAction(string message, ILogger logger = null, bool isDisplayConsole = true)
        {
            Display(Margin + message, logger, isDisplayConsole: isDisplayConsole);
        }

        public static void DisplayList(List<string> parameters, ILogger logger = null, bool isDisplayConsole = true)
        {
            parameters.ForEach(line => Display(line, logger, isDisplayConsole: isDisplayConsole));
        }

        public static void DisplaySubAction(string[] parameters, ILogger logger = null, bool isDisplayConsole = true)
        {
            parameters.ToList().ForEach(line => DisplaySubAction(line, logger, isDisplayConsole));
        }

        public static void DisplaySubAction(List<string> parameters, ILogger logger = null, bool isDisplayConsole = true)
        {
            parameters.ToList().ForEach(line => DisplaySubAction(line, logger, isDisplayConsole));
        }

        /// <summary>
        /// Writes to the console every time, indented by four spaces. A failure goes to the error
        /// log and a success to the info log.
        /// </summary>
        public static void DisplayMessage(bool success, string methodName, ILogger logger = null)
        {
            // For example, a success of "Load" prints "    Load: successful " with a trailing
            // space.
            string message = $"    {methodName}: {(success ? "successful" : "unsuccessful")} ";
            Console.WriteLine(message);
            if (logger != null)
            {
                if (success)
                {
                    logger.LogInfo(message);
                }
                else
                {
                    logger.LogError(message);
                }
            }
        }

        public static FileInfo CreateTempFile()
        {
            string path = Path.GetTempPath();
            // The name comes from the current clock ticks, e.g. 638000000000000000.xtwd in the
            // temp folder. If that name is taken, the method calls itself again until the ticks
            // give a free name. Only a FileInfo is returned; no file is created on disk.
            string name = DateTime.Now.Ticks + ".xtwd";
            var temp = Path.Combine(path, name);
            if (File.Exists(temp))
            {
                return CreateTempFile();
            }
            return new FileInfo(temp);
        }

        public static void CopyFile(string sourceFile, string destFile)
        {
            try
            {
                var destinationFile = new FileInfo(destFile);
                CopyFileToFolder(sourceFile, Path.GetDirectoryName(destFile), destinationFile.Name);
            }
            catch (Exception exception)
            {
                string message = $"unsuccessful Copy file {sourceFile} to {destFile}";
                _logger.LogError(message);
                _logger.LogError(exception.InnerException != null
                    ? message + exception.InnerException.Message + exception.InnerException.StackTrace
                    : exception.Message + exception.StackTrace);
                // The caller gets only the summary message in this exception. The inner error and
                // its stack trace go to the log alone.
                throw new ExecuteActionException(message);
            }
        }

        public static string CopyFileToFolder(string sourceFile, string destFolder, string destFileName = null)
        {
            _logger.LogDebug($"Copy File {sourceFile} to the folder {destFolder}");
            try
            {
                // The source is checked before the destination folder is created, so a missing
                // source leaves no empty folder behind.
                CheckPath(sourceFile);
                string name = destFileName;
                if (name == null)
                {
                    var sourceFileInfo = new FileInfo(sourceFile);
                    name = sourceFileInfo.Name;
                }

                if (!Directory.Exists(destFolder))
                {
                    _logger.LogInfo("Create Directory {0}", destFolder);
                    Directory.CreateDirectory(destFolder);
                }
                string destPath = Path.Combine(destFolder, name);

                _logger.LogInfo("Copy File {0} to {1}", sourceFile, destPath);
                // The last argument lets the copy overwrite an existing file of the same name.
                File.Copy(sourceFile, destPath, true);
                return destPath;
            }
            catch (Exception e)
            {
                string stackTrace = e.InnerException != null ? e.InnerException.StackTrace : e.StackTrace;
                _logger.LogError(e.Message + stackTrace);
                // After logging, the original exception is rethrown unchanged so callers still see
                // its type and stack.
                throw;
            }
        }

        public static void MoveFile(string sourceFile, string destFile)
        {
            try
            {
                var destinationFile = new FileInfo(destFile);
                // The parent folder is created when missing so the move does not fail for lack of
                // a folder.
                var destinationDirectory = destinationFile.Directory.FullName;
                if (!Directory.Exists(destinationDirectory))
                {
                    _logger.LogInfo("Create Directory {0}", destinationDirectory);
                    Directory.CreateDirectory(destinationDirectory);
                }
                // File.Move throws when the destination already exists, so an existing file there
                // is deleted first and the move then replaces it.
                if (File.Exists(destFile))
                {
                    _logger.LogInfo("Delete old exist File {0}", destFile);
                    File.Delete(destFile);
                }
                _logger.LogInfo("Move File {0} to {1}", sourceFile, destFile);
                File.Move(sourceFile, destFile);
            }
            catch (Exception e)
            {
                string stackTrace = e.InnerException != null ? e.InnerException.StackTrace : e.StackTrace;
                _logger.LogError(e.Message + stackTrace);
                throw;
            }
        }

        /// <summary>
        /// With createFolderNotExist set, a missing file creates its parent folder instead of
        /// throwing. The file itself is still not created, and no error is raised.
        /// </summary>
        public static void CheckPath(string path, bool createFolderNotExist = false)
        {
            if (!File.Exists(path))
            {
                if (createFolderNotExist)
                {
                    DirectoryInfo directory = new FileInfo(path).Directory;
                    _logger.LogInfo($"Create folder {directory}");
                    directory.Create();
                }
                else
                    throw new Exception($"Wrong path {path}");
            }
        }

        /// <summary>
        /// Returns a new list and leaves the input list unchanged. A null list or a null item
        /// throws.
        /// </summary>
        public static List<string> Lower(List<string> lines)
        {
            return lines.ConvertAll(line => line.ToLower());
        }

        /// <summary>
        /// A null array gives an empty string. Otherwise the items are joined by single spaces,
        /// e.g. {"a","b"} gives "a b".
        /// </summary>
        public static object ArrayToString(string[] parameters)
        {
            string lines = "";
            if (parameters != null)
            {
                lines = String.Join(" ", parameters);
            }
            return lines;
        }

        /// <summary>
        /// Same rule as ArrayToString: a null list gives an empty string.
        /// </summary>
        public static object ListToString(List<string> parameters)
        {
            string lines = "";
            if (parameters != null)
            {
                lines = String.Join(" ", parameters);
            }
            return lines;
        }

        public static bool IsRelativePath(string path)
        {
            // A path counts as absolute only when it starts with a drive letter and a colon, as in
            // "C:..."; every other form, including one starting with a backslash, counts as
            // relative.
            var regex = new Regex(@"^[a-zA-Z]{1}:\.*");
            if (regex.Match(path).Equals(Match.Empty))
                return true;
            return false;
        }

        public static bool IsAbsolutePath(string path)
        {
            return !IsRelativePath(path);
        }

        /// <summary>
        /// A relative path is resolved against the current working directory. The file must exist,
        /// or a CommandLineException is thrown. The result is the folder of that file, not the file
        /// itself.
        /// </summary>
        public static string ExtractAbsolutePathDirectory(string path)
        {
            _logger.LogDebug($"Extract Absolute Path Directory from path {path}");
            var absolutePath = path;
            if (IsRelativePath(path))
            {
                absolutePath = Path.Combine(Directory.GetCurrentDirectory(), path);
            }
            if (!File.Exists(absolutePath))
            {
                throw new CommandLineException($"Wrong path {absolutePath}");
            }
            return Path.GetDirectoryName(absolutePath);
        }
    }

    public enum TypeMemory
    {
        MemoryWord,
        MemoryBit
    }
}
