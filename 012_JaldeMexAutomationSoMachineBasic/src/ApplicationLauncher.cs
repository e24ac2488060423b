using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.IO;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;

namespace JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension
{
    public delegate void ExitProcessEventHandler(object sender, ExitProcessEventArgs e);

    public class ExitProcessEventArgs : EventArgs
    {
        public int ExitCode { get; set; }
        public Guid SmbId { get; set; }
        public Guid SoMachineId { get; set; }
        public String ProjectFullPath { get; set; }
        public Guid CorrelationId { get; set; }
    }

    public class ApplicationLauncher
    {
        #region private members

        /// <summary>
        /// Every log call in this class goes to the logger named "Gateway".
        /// </summary>
        private readonly ILogger _logger = Common.CommonCore.Log.LoggerManager.Get("Gateway");

        #endregion private members

        /// <summary>
        /// Default argument passed by StartSoMachineBasic to the program it launches.
        /// </summary>
        public const string SoMachineBasicDefaultArgument = "/f";

        /// <summary>
        /// Runas helper exit event
        /// </summary>
        public event ExitProcessEventHandler RunasHelperExit;

        public string SoMachineBasicFullPath { get; set; }

        /// <summary>
        /// Starts SoMachineBasic in the given session
        /// </summary>
        /// <param name="sessionId"></param>
        public void StartSoMachineBasic(int sessionId)
        {
            this.LogInfo("Ask to start SoMachineBasic in session {0}", sessionId);
            StartApplication(sessionId, this.SoMachineBasicFullPath, ApplicationLauncher.SoMachineBasicDefaultArgument);
        }

        /// <summary>
        /// Returns the new process id, or 0 when CreateProcessAsUser fails. A negative session id
        /// throws; session 0 is replaced by the active console session.
        /// </summary>
        public Int64 StartApplication(Int32 sessionId, String programFile, String arguments)
        {
            this.LogInfo("Ask to start app {1} with arguments [{2}] in session {0}", sessionId, programFile, arguments);

            this.LogDebug("CurrentPrincipal-{0}-", System.Threading.Thread.CurrentPrincipal);
            this.LogDebug("CurrentPrincipal.Identity-{0}-", System.Threading.Thread.CurrentPrincipal?.Identity);
            this.LogDebug("CurrentPrincipal.Identity.Name-{0}-", System.Threading.Thread.CurrentPrincipal?.Identity?.Name);

            if (sessionId < 0)
            {
                throw new NotSupportedException(string.Format("This session is not allowed {0}", sessionId));
            }

            // Session 0 is treated as a request for whoever sits at the physical console rather
            // than as the services session.
            if (sessionId == 0)
            {
                sessionId = Win32.WTSGetActiveConsoleSessionId();
                this.LogDebug("WTSGetActiveConsoleSessionId()-{0}", sessionId);
            }

            this.LogDebug("sessionId-{0}", sessionId);

            IntPtr userToken = IntPtr.Zero;
            // WTSQueryUserToken normally needs the caller to run as LocalSystem; otherwise it
            // fails and this throws.
            if (!Win32.WTSQueryUserToken((UInt32)sessionId, out userToken))
            {
                this.LogDebug("UnauthorizedAccessException WTSQueryUserToken-{0}", sessionId);
                throw new UnauthorizedAccessException(string.Format("Can't access user session token {0}", sessionId));
            }

            this.LogDebug("WTSQueryUserToken-{0}", userToken);

            IntPtr duplicateToken = IntPtr.Zero;
            Win32.SECURITY_ATTRIBUTES securityAttributes = new Win32.SECURITY_ATTRIBUTES();

            // CreateProcessAsUser needs a primary token, so the impersonation token from the
            // session is duplicated as TokenPrimary.
            var isDuplicateTokenSucceeded = Win32.DuplicateTokenEx(userToken, Win32.MAXIMUM_ALLOWED, ref securityAttributes, Win32.SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, Win32.TOKEN_TYPE.TokenPrimary, out duplicateToken);
            Win32.CloseHandle(userToken);

            if (!isDuplicateTokenSucceeded)
            {
                this.LogDebug("NotSupportedException DuplicateTokenEx-{0}", sessionId);
                throw new NotSupportedException(string.Format("Can't duplicate user session token {0}", sessionId));
            }

            this.LogDebug("DuplicateTokenEx-{0}", duplicateToken);

            IntPtr userEnvironment = IntPtr.Zero;
            // The user's own environment block is built so the program sees that user's variables,
            // not the service's.
            if (!Win32.CreateEnvironmentBlock(out userEnvironment, duplicateToken, false))
            {
                this.LogDebug("NotSupportedException CreateEnvironmentBlock-{0}", sessionId);

                Win32.CloseHandle(duplicateToken);
                throw new NotSupportedException(string.Format("Can't create environment block for the user session token {0}", sessionId));
            }

            this.LogDebug("CreateEnvironmentBlock-{0}", userEnvironment);

            Win32.STARTUPINFO startupinfo = new Win32.STARTUPINFO();
            Win32.PROCESS_INFORMATION processInformation = new Win32.PROCESS_INFORMATION();

            // The program starts in its own folder, e.g. C:\App\app.exe runs with working
            // directory C:\App.
            var dir = Path.GetDirectoryName(programFile);
            this.LogDebug("directory -{0}", dir);

            // CREATE_UNICODE_ENVIRONMENT must match the block from CreateEnvironmentBlock, which
            // is Unicode.
            if (!Win32.CreateProcessAsUser(duplicateToken, programFile, "\"" + programFile + "\" " + arguments, ref securityAttributes, ref securityAttributes, false, Win32.NORMAL_PRIORITY_CLASS | Win32.CREATE_UNICODE_ENVIRONMENT, userEnvironment, dir, ref startupinfo, out processInformation))
            {
                Win32.CloseHandle(duplicateToken);
                Win32.DestroyEnvironmentBlock(userEnvironment);
                return 0;
            }

            // On success the token and environment block stay alive until the program exits; the
            // worker waits for the process handle and then releases everything.
            ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
            {
                this.LogDebug("QueueUserWorkItem ");

                // The SafeWaitHandle does not own the handle (ownsHandle is false), so closing it
                // here leaves the explicit CloseHandle calls below as the only release.
                using (var handle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(processInformation.hProcess, false))
                using (var processExitEvent = new AutoResetEvent(false))
                {
                    Thread.Sleep(2000);

                    this.LogDebug("AutoResetEvent");
                    // Replacing the event's handle with the process handle makes WaitOne block
                    // until the process ends, since a process handle becomes signaled on exit.
                    processExitEvent.SafeWaitHandle = handle;
                    this.LogDebug("AutoResetEvent Wait");
                    processExitEvent.WaitOne();
                    this.LogDebug("AutoResetEvent Close");

                    //When the process is terminated, close handle
                    Win32.CloseHandle(processInformation.hProcess);
                    Win32.CloseHandle(processInformation.hThread);
                    Win32.CloseHandle(duplicateToken);
                    Win32.DestroyEnvironmentBlock(userEnvironment);
                }
            }));

            return Convert.ToInt64(processInformation.dwProcessId);
        }

        /// <summary>
        /// Returns 0 or the Win32 error code when the service runs in session 0, but the process id
        /// when it already runs in a user session, so callers must know which branch applies.
        /// </summary>
        public int StartApplication(Int32 sessionId, String runAsHelperFullPath, String programFileFullPath, String programPath, String arguments, ExitProcessEventArgs exitProcessEventArgs)
        {
            this.LogInfo("Ask to start app {1} with arguments [{2}] in session {0}", sessionId, programFileFullPath, arguments);

            this.LogDebug("CurrentPrincipal-{0}-", System.Threading.Thread.CurrentPrincipal);
            this.LogDebug("CurrentPrincipal.Identity-{0}-", System.Threading.Thread.CurrentPrincipal?.Identity);
            this.LogDebug("CurrentPrincipal.Identity.Name-{0}-", System.Threading.Thread.CurrentPrincipal?.Identity?.Name);
            
            var currentSessionId = Process.GetCurrentProcess().SessionId;

            // Only a session-0 service has to cross into the user's session with a token; any
            // other session launches directly.
            if (currentSessionId == 0)
            {
                // Session 0 is not remapped here as in the other overload; it is passed straight
                // to WTSQueryUserToken.
                if (sessionId < 0)
                {
                    throw new NotSupportedException(string.Format("This session is not allowed {0}", sessionId));
                }

                this.LogDebug("sessionId-{0}", sessionId);
                IntPtr userToken = IntPtr.Zero;
                if (!Win32.WTSQueryUserToken((UInt32)sessionId, out userToken))
                {
                    this.LogDebug("UnauthorizedAccessException WTSQueryUserToken-{0}", sessionId);
                    throw new UnauthorizedAccessException(string.Format("Can't access user session token {0}", sessionId));
                }

                this.LogDebug("WTSQueryUserToken-{0}", userToken);

                IntPtr duplicateToken = IntPtr.Zero;
                Win32.SECURITY_ATTRIBUTES securityAttributes = new Win32.SECURITY_ATTRIBUTES();

                var isDuplicateTokenSucceeded = Win32.DuplicateTokenEx(userToken, Win32.MAXIMUM_ALLOWED, ref securityAttributes, Win32.SECURITY_IMPERSONATION_LEVEL.SecurityIdentification, Win32.TOKEN_TYPE.TokenPrimary, out duplicateToken);
                Win32.CloseHandle(userToken);
                if (!isDuplicateTokenSucceeded)
                {
                    this.LogDebug("NotSupportedException DuplicateTokenEx-{0}", sessionId);
                    throw new NotSupportedException(string.Format("Can't duplicate user session token {0}", sessionId));
                }

                this.LogDebug("DuplicateTokenEx-{0}", duplicateToken);

                IntPtr userEnvironment = IntPtr.Zero;
                if (!Win32.CreateEnvironmentBlock(out userEnvironment, duplicateToken, false))
                {
                    this.LogDebug("NotSupportedException CreateEnvironmentBlock-{0}", sessionId);

                    Win32.CloseHandle(duplicateToken);
                    throw new NotSupportedException(string.Format("Can't create environment block for the user session token {0}", sessionId));
                }

                this.LogDebug("CreateEnvironmentBlock-{0}", userEnvironment);

                Win32.STARTUPINFO startupinfo = new Win32.STARTUPINFO();
                // The helper window is hidden; only the program the helper starts is meant to be
                // seen.
                startupinfo.dwFlags = Win32.STARTF_USESHOWWINDOW;
                startupinfo.wShowWindow = Win32.SW_HIDE;
                Win32.PROCESS_INFORMATION processInformation = new Win32.PROCESS_INFORMATION();

                // Both paths are quoted so spaces survive parsing, e.g. "C:\H\run.exe"
                // "C:\P\a.exe" /f. The arguments are appended unquoted.
                String commandLine = "\""+runAsHelperFullPath+"\" "+"\""+programFileFullPath+"\""+" "+ arguments;
                this.LogDebug("commandLine-{0}", commandLine);

                // With a null application name, the first quoted token of the command line picks
                // the executable, and a null directory inherits the service's working directory.
                var isCreateProcessAsUserSucceed = Win32.CreateProcessAsUser(duplicateToken, null, commandLine, ref securityAttributes, ref securityAttributes, false, Win32.NORMAL_PRIORITY_CLASS | Win32.CREATE_UNICODE_ENVIRONMENT,userEnvironment, null, ref startupinfo, out processInformation);
                ManualResetEvent helperResultRead = null;
                int errorCode;
                if (!isCreateProcessAsUserSucceed)
                {
                    // Read at once, before any other call can overwrite the last Win32 error.
                    var iError = Marshal.GetLastWin32Error();
                    this.LogDebug("Create process as user failed: {0}. Error {1}", commandLine, iError);
                    Win32.CloseHandle(duplicateToken);
                    Win32.DestroyEnvironmentBlock(userEnvironment);
                    errorCode = iError;
                }
                else
                {
                    this.LogDebug("Create process as user succeeded");
                    helperResultRead = new ManualResetEvent(false);
                    WaitCallback callBackProcess = null;
                    if (callBackProcess == null)
                    {
                        callBackProcess = o =>
                                              {
                                                  try
                                                  {
                                                      WaitForRunasHelperResult(processInformation.hProcess, exitProcessEventArgs);
                                                  }
                                                  finally
                                                  {
                                                      helperResultRead.Set();
                                                  }
                                              };
                    }
                    // One worker reports the helper's exit code through RunasHelperExit.
                    ThreadPool.QueueUserWorkItem(callBackProcess);
                    errorCode = 0;
                }

                if (isCreateProcessAsUserSucceed)
                {
                    // A second worker waits on the same process handle and then closes the
                    // handles. Both workers use hProcess, so the handle is closed here only after
                    // the reporting worker has finished with it.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(o =>
                    {
                        this.LogDebug("QueueUserWorkItem ");

                        using (var handle = new Microsoft.Win32.SafeHandles.SafeWaitHandle(processInformation.hProcess, false))
                        using (var processExitEvent = new AutoResetEvent(false))
                        {
                            Thread.Sleep(2000);
                            this.LogDebug("AutoResetEvent");
                            processExitEvent.SafeWaitHandle = handle;
                            this.LogDebug("AutoResetEvent Wait");
                            processExitEvent.WaitOne();
                            this.LogDebug("AutoResetEvent Close");
                            helperResultRead.WaitOne();
                            helperResultRead.Close();

                            //When the process is terminated, close handle
                            Win32.CloseHandle(processInformation.hProcess);
                            Win32.CloseHandle(processInformation.hThread);
                            Win32.CloseHandle(duplicateToken);
                            Win32.DestroyEnvironmentBlock(userEnvironment);
                        }
                    }));
                }
                return errorCode;
            }
            else
            {
                _logger.LogInfo("The application is started in current session");
                ProcessStartInfo onAMachineProcessInDebug_StartInfo = new ProcessStartInfo
                {
                    FileName = programFileFullPath,
                    WorkingDirectory = programPath
                };

                // Arguments starts empty, so this just sets the arguments.
                onAMachineProcessInDebug_StartInfo.Arguments += arguments;

                return Process.Start(onAMachineProcessInDebug_StartInfo).Id;
            }
        }


        /// <summary>
        /// wait exit for start-as-helper
        /// </summary>
        /// <param name="hProcess"></param>
        /// <param name="exitProcessEventArgs"></param>
        private void WaitForRunasHelperResult(IntPtr hProcess, ExitProcessEventArgs exitProcessEventArgs)
        {
            // Blocks a pool thread for as long as the helper runs.
            Win32.WaitForSingleObject(hProcess, Win32.INFINITE);
            int errorCode;
            var getProcResultRet = Win32.GetExitCodeProcess(hProcess, out errorCode);
            // GetExitCodeProcess returns nonzero on success; this compares with exactly 1.
            if (getProcResultRet == 1)
            {
                this.LogDebug("Process exit code={0}", errorCode);
            }
            // With null event args no event is raised, even though the helper was waited on.
            if (exitProcessEventArgs != null)
            {
                // The same args object is changed and passed on, so the caller's instance carries
                // the exit code afterwards.
                exitProcessEventArgs.ExitCode = errorCode;
                OnRunasHelperExit(exitProcessEventArgs);
            }
        }

        /// <summary>
        /// Raise runas helper exit event
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnRunasHelperExit(ExitProcessEventArgs e)
        {
            // Copying the delegate first avoids a race with a handler unsubscribing between the
            // null check and the call.
            ExitProcessEventHandler handler = RunasHelperExit;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        /// <summary>
        /// Show SMB window with the handle provided.
        /// The window is minimized, restored and then put in the foreground
        /// </summary>
        /// <param name="smbId">SoMachineBasic instance ID</param>
        public bool ShowWindow(Process smbProcess, Guid smbId, Int32 windowHandle)
        {
            // Zero or negative handles are rejected before any call.
            if (windowHandle > 0)
            {
                //SMBSupport104773 
                bool success;
                bool allSucceeded;
                // ShowWindow's return tells whether the window was visible before, not whether the
                // call worked, so a hidden window is also logged as a failure here.
                success = Win32.ShowWindow(windowHandle, 6); //SW_MINIMIZE
                allSucceeded = success;

                if (!success)
                {
                    this.LogWarn("ApplicationLauncher.ShowWindow SW_MINIMIZE: Cannot minimize window for SoMachineBasic {0}", smbId);
                }
                // Minimizing and then restoring brings back a normal window, whatever state it was
                // in before, before it is raised.
                success = Win32.ShowWindow(windowHandle, 9); //SW_RESTORE
                allSucceeded = allSucceeded && success;
                if (!success)
                {
                    this.LogWarn("ApplicationLauncher.ShowWindow SW_RESTORE: Cannot restore window for SoMachineBasic {0}", smbId);
                }
                // Windows may refuse to give the foreground to a window when the calling process
                // is not itself in the foreground, so this can return false.
                success = Win32.SetForegroundWindow(windowHandle);
                allSucceeded = allSucceeded && success;
                if (!success)
                {
                    this.LogWarn("ApplicationLauncher.ShowWindow SetForegroundWindow: Cannot put window in foreground for SoMachineBasic {0}", smbId);
                }
                return allSucceeded;
            }
            else
            {
                this.LogWarn("ApplicationLauncher.ShowWindow: Cannot show window for SoMachineBasic {0}. Window handle is 0", smbId);
                return false;
            }
        }
    }
}
