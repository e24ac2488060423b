namespace JaldeMex.CustomerSoftware.Pace.LiveUpdate.UpdateLauncher
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Entry point of the update launcher. It takes the path of a parameter file as its single
    /// argument.
    /// </summary>
    public class Program
    {
        #region Main

        private static void Main(string[] args)
        {
            try
            {
                FileInfo parameterFile = null;

                if (args == null || args.Length != 1)
                {
                    Log("ERROR: Incorrect parameters !");
                }
                else
                {
                    if (!File.Exists(args[0]))
                    {
                        Log("ERROR: Parameter file does not exist !");
                    }
                    else
                    {
                        parameterFile = new FileInfo(args[0]);
                    }
                }

                if (parameterFile != null)
                {
                    ExtractedData extractedData = ExtractData(parameterFile);

                    string processName = extractedData.ProcessName;
                    SortedList<int, string> updateExecutablePaths = extractedData.UpdateExecutablePaths;
                    bool fileMissing = extractedData.IsAnyFileMissing;

                    if (string.IsNullOrEmpty(processName))
                    {
                        Log("No process name was specified");
                    }

                    if (updateExecutablePaths == null || !updateExecutablePaths.Any())
                    {
                        Log("No existing updates were provided");
                    }

                    if (fileMissing)
                    {
                        Log("At least a file does not exist");
                    }

                    // Installation is attempted only with a process name and at least one existing
                    // installer, even if a later path was missing.
                    if (!string.IsNullOrEmpty(processName)
                     && updateExecutablePaths != null
                     && updateExecutablePaths.Any())
                    {
                        InstallUpdates(processName, updateExecutablePaths);
                    }
                }
            }
            catch (Exception exception)
            {
                Log("Error: " + exception.Message);
            }
            finally
            {
                Log("Process completed");
                // Waits for a key even after errors, so the console stays open for reading the
                // log.
                Console.ReadKey();
            }
        }
        #endregion

        #region ExtractData

        /// <summary>
        /// Throws when the file is gone, even though Main checked it before, because it may be
        /// deleted in between.
        /// </summary>
        private static ExtractedData ExtractData(FileInfo parameterFile)
        {
            if (parameterFile == null || !parameterFile.Exists)
            {
                throw new ArgumentNullException("parameterFile");
            }

            bool fileMissing = false;
            string processName;
            SortedList<int, string> updateExecutablePaths;
            using (StreamReader sr = parameterFile.OpenText())
            {
                // The first line is the process name and every later line is an installer path. An
                // empty file yields an empty name, which Main treats as nothing to do.
                if (!sr.EndOfStream)
                {
                    processName = sr.ReadLine();
                }
                else
                {
                    processName = string.Empty;
                }

                updateExecutablePaths = new SortedList<int, string>();
                int rank = 0;

                while (!sr.EndOfStream)
                {
                    string executablePath = sr.ReadLine();

                    if (!string.IsNullOrEmpty(executablePath)
                     && !string.IsNullOrEmpty(executablePath.Trim()))
                    {
                        if (File.Exists(executablePath))
                        {
                            // Ranks 0, 1, 2… keep file order in the SortedList. Blank lines take
                            // no rank.
                            updateExecutablePaths.Add(rank++, executablePath);
                        }
                        else
                        {
                            fileMissing = true;
                            // The first missing installer stops reading, so later lines are
                            // dropped while earlier ones are still installed.
                            break;
                        }
                    }
                }

                sr.Close();
            }

            return new ExtractedData
                       {
                           IsAnyFileMissing = fileMissing, 
                           UpdateExecutablePaths = updateExecutablePaths, 
                           ProcessName = processName
                       };
        }
        #endregion

        #region Log

        /// <summary>
        /// Only DEBUG builds print anything, so release builds give no diagnostics, and error
        /// messages are lost too.
        /// </summary>
        [Conditional("DEBUG")]
        private static void Log(string message)
        {
            Console.WriteLine(message);
        }

        #endregion

        #region InstallUpdates

        private static void InstallUpdates(string processName, SortedList<int, string> executablePaths)
        {
            if (string.IsNullOrEmpty(processName))
            {
                throw new ArgumentNullException("processName");
            }

            if (executablePaths == null || !executablePaths.Any())
            {
                throw new ArgumentNullException("executablePaths");
            }

            int timeout = 0;
            bool installed = false;

            while (!installed && timeout < UpdateLauncher.Properties.Settings.Default.GlobalTimeOutForAnAttempt)
            {
                if (IsProcessRunning(processName))
                {
                    Thread.Sleep(UpdateLauncher.Properties.Settings.Default.IntervalBetweenUpdateExecutionAttempts);
                    // The timeout counts only the sleeps, in the setting's units. For example, a
                    // limit of 60000 with an interval of 5000 gives at most 12 checks before
                    // giving up without installing.
                    timeout += UpdateLauncher.Properties.Settings.Default.IntervalBetweenUpdateExecutionAttempts;
                }
                else
                {
                    installed = true;
                    string currentUpdatePath = executablePaths.First().Value;

                    if (File.Exists(currentUpdatePath))
                    {
                        var startInfo = new ProcessStartInfo(currentUpdatePath)
                                            {
                                                RedirectStandardOutput = true, 
                                                UseShellExecute = false, 
                                                CreateNoWindow = true
                                            };

                        using (Process process = Process.Start(startInfo))
                        {
                            // Draining redirected stdout to its end is what blocks until the installer
                            // closes its output, normally at exit; skipping it would let the delete
                            // loop race a still-running installer.
                            process.StandardOutput.ReadToEnd();
                        }

                        int deleteTimeout = 0;

                        // Retries the delete once a second for up to 10000 ms, ten attempts, since
                        // the installer's file can stay locked briefly after its output ends.
                        while (File.Exists(currentUpdatePath) && deleteTimeout < 10000)
                        {
                            Thread.Sleep(1000);
                            deleteTimeout += 1000;

                            try
                            {
                                File.Delete(currentUpdatePath);
                            }
                            catch (UnauthorizedAccessException)
                            {
                            }
                            catch (IOException)
                            {
                            }
                        }

                        // Removing the lowest rank makes First() return the next installer in file
                        // order on the recursive call.
                        executablePaths.Remove(executablePaths.First().Key);

                        if (executablePaths.Any())
                        {
                            // Each later update is handled by a recursive call with a fresh
                            // timeout, so the application is checked again before every installer;
                            // the caller's loop then ends because installed is already true.
                            InstallUpdates(processName, executablePaths);
                        }
                    }
                    else
                    {
                        // On this path installed is already true, so the loop ends and no later
                        // update in the list runs.
                        Log(string.Format(CultureInfo.InvariantCulture, "File \"{0}\" could not be found", currentUpdatePath));
                    }
                }
            }
        }

        #endregion

        #region IsProcessRunning

        private static bool IsProcessRunning(string processName)
        {
            Process[] runningProcesses = Process.GetProcesses();

            // The comparison is exact and case-sensitive against Process.ProcessName, which
            // carries no ".exe" extension, so the parameter file's first line must match that
            // form.
            return runningProcesses != null && runningProcesses.Any(r => r.ProcessName == processName);
        }

        #endregion
    }
    #region ExtractedData

    public class ExtractedData
    {
        #region ProcessName

        public string ProcessName { get; internal set; }

        #endregion

        #region UpdateExecutablePaths

        public SortedList<int, string> UpdateExecutablePaths { get; internal set; }

        #endregion

        #region IsAnyFileMissing

        public bool IsAnyFileMissing { get; internal set; }

        #endregion
    }

    #endregion
}
