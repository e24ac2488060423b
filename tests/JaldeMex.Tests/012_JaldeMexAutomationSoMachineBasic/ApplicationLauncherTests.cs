using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension;
using Xunit;

namespace JaldeMex.Tests.ApplicationLauncher
{
    public class ApplicationLauncherTests
    {
        [DllImport("libc")]
        private static extern int setsid();

        [Fact]
        public void OutsideSessionZeroTheProgramStartsInItsFolderWithTheArguments()
        {
            // A container whose session leader lies outside its pid namespace reports session 0;
            // a session of the test host's own takes the branch this test is about.
            if (Process.GetCurrentProcess().SessionId == 0)
            {
                setsid();
            }
            Assert.NotEqual(0, Process.GetCurrentProcess().SessionId);
            string dir = Path.Combine(Path.GetTempPath(), "launcher_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                string program = Path.Combine(dir, "smb.sh");
                string output = Path.Combine(dir, "out.txt");
                File.WriteAllText(program, "#!/bin/sh\n{ pwd; printf '%s\\n' \"$@\"; } > out.tmp && mv out.tmp out.txt\n");
                File.SetUnixFileMode(program, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
                var launcher = new global::JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension.ApplicationLauncher();

                int pid = launcher.StartApplication(5, "/unused/RunasHelper.exe", program, dir, "/f \"a b\"", null);

                Assert.True(pid > 0);
                for (int i = 0; i < 100 && !File.Exists(output); i++)
                {
                    Thread.Sleep(50);
                }
                Assert.Equal(new[] { dir, "/f", "a b" }, File.ReadAllLines(output));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void RefusedRequests()
        {
            var launcher = new global::JaldeMex.Automation.SoMachineBasic.Services.ProcessExecutionExtension.ApplicationLauncher();

            Assert.Throws<NotSupportedException>(() => launcher.StartApplication(-1, "/bin/true", ""));
            Assert.False(launcher.ShowWindow(Process.GetCurrentProcess(), Guid.NewGuid(), 0));
        }
    }
}
