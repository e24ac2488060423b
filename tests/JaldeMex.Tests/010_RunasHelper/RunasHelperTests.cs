using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace JaldeMex.Tests.RunasHelper
{
    public class RunasHelperProgramTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "runas_" + Guid.NewGuid().ToString("N"));

        public RunasHelperProgramTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        /// <summary>A small program: writes its arguments one a line, then exits with the given code.</summary>
        private string Child(string name, string body)
        {
            string path = Path.Combine(_dir, name);
            File.WriteAllText(path, "#!/bin/sh\n" + body + "\n");
            File.SetUnixFileMode(path, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            return path;
        }

        private string Out
        {
            get { return Path.Combine(_dir, "out.txt"); }
        }

        /// <summary>Runs RunasHelper as its own process and returns its exit code as a signed byte.</summary>
        private static int Run(params string[] args)
        {
            var info = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
            info.ArgumentList.Add(typeof(global::RunasHelper.Program).Assembly.Location);
            foreach (string arg in args)
            {
                info.ArgumentList.Add(arg);
            }
            using (Process process = Process.Start(info))
            {
                process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return (sbyte)(byte)process.ExitCode;
            }
        }

        [Fact]
        public void StartsTheProgramAndReturnsItsExitCode()
        {
            string child = Child("child.sh", "sleep 1\nprintf '%s\\n' \"$@\" > " + Out + "\nexit 7");

            Assert.Equal(7, Run(child, "a", "b c"));
            Assert.Equal(new[] { "a", "b c" }, File.ReadAllLines(Out));
        }

        [Fact]
        public void RequiredFileIsCheckedUnlessNew()
        {
            string child = Child("child.sh", "sleep 1\nprintf '%s\\n' \"$@\" > " + Out + "\nexit 3");
            string missing = Path.Combine(_dir, "missing.smbp");

            Assert.Equal(-5, Run(child, "/file=" + missing));
            Assert.False(File.Exists(Out));

            Assert.Equal(3, Run(child, "/file=" + child));
            Assert.Equal(new[] { "/file=" + child }, File.ReadAllLines(Out));

            Assert.Equal(3, Run(child, "/new", "/file=" + missing));
        }

        [Fact]
        public void OwnErrorCodes()
        {
            Assert.Equal(-1, Run());
            Assert.Equal(-6, Run(Path.Combine(_dir, "none.exe")));
        }
    }
}
