using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Diagnostics;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.NLogUsage;

namespace RunasHelper
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // The manager is disposed once MainCode returns, which ends the logging.
            using (new NLogLoggerManager())
            {
                new Program().MainCode(args);
            }
        }

        private readonly ILogger _logger = LoggerManager.Get("RunasHelper");

        public void MainCode(string[] args)
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(assembly.Location);
            string fileVersion = fileVersionInfo.FileVersion;
            _logger.LogWarn("******************************************** File version: {0} ***********************************************", fileVersion);

            foreach (string setting in ConfigurationManager.AppSettings.AllKeys)
            {
                _logger.LogWarn("******************************************** {0}={1} ", setting, ConfigurationManager.AppSettings[setting]);
            }

            _logger.LogWarn("******************************************************************************************************************", fileVersion);

            // This join runs before the null check below, so a null args array would throw here
            // instead of producing -1.
            string joinedArgs = string.Join(" ", args);
            _logger.LogInfo("args = {0}", joinedArgs);

            if (args == null || args.Length == 0)
            {
                _logger.LogError("No argument");
                Environment.ExitCode = -1;
                return;
            }

            string exe = args[0];
            if (!File.Exists(exe))
            {
                _logger.LogWarn("Exe file does not exist: {0}", exe);
                Environment.ExitCode = -6;
                return;
            }

            // Any argument starting with "/new", including args[0], skips the required-file check
            // below, so the launch can go ahead without it.
            bool bNew = args.Any(s => s.StartsWith("/new"));
            if(!bNew)
            {
                string file = args.FirstOrDefault(s => s.StartsWith("/file="));    // file that should exist
                if (!string.IsNullOrEmpty(file))
                {
                    _logger.LogInfo("File full path arg = {0}", file);
                    var ename = file.Substring("/file=".Length, file.Length - "/file=".Length);
                    if (!File.Exists(ename))
                    {
                        _logger.LogWarn("File does not exist");
                        Environment.ExitCode = -5;
                        return;
                    }
                }
            }

            StringBuilder sbArgs = new StringBuilder();
            // Index 0 is the executable itself, so the argument string starts at index 1. Each
            // argument adds a leading space, so the result starts with a space.
            for (int i = 1; i < args.Length; i++)
            {
                string arg = args[i];
                // Only arguments containing spaces are quoted. Any embedded quote characters are
                // passed through unchanged.
                if (arg.Contains(" "))
                {
                    arg = "\"" + arg + "\"";
                }
                sbArgs.AppendFormat(" {0}", arg);
            }

            _logger.LogInfo("Arguments: {0}", sbArgs.ToString());

            ProcessStartInfo info = new ProcessStartInfo
            {
                FileName = args[0],
                Arguments = sbArgs.ToString(),
                UseShellExecute = true
            };
            // Exceptions thrown by the start or the wait are logged together with the full command
            // line and mapped to -3.
            try
            {
                var process = Process.Start(info);


                // Exiting before the first check is reported as -4 rather than the program's own
                // exit code.
                if (process.HasExited)
                {
                    _logger.LogInfo("Exit code = -4");
                    Environment.ExitCode = -4;
                    return;
                }

                // Waits at most ten seconds. If the program is still running afterwards, the
                // launcher leaves ExitCode at its default of 0.
                process.WaitForExit(10000);
                if (process.HasExited)
                {
                    _logger.LogInfo("Exit code = {0}", process.ExitCode);
                    Environment.ExitCode = process.ExitCode;
                }
            }
            catch (Exception e)
            {
                _logger.LogError("Error start [{0}]: {1}", Environment.CommandLine, e);
                Environment.ExitCode = -3;
            }
        }
    }
}
