namespace JaldeMex.Tests.UpdateLauncher
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using JaldeMex.CustomerSoftware.Pace.LiveUpdate.UpdateLauncher;
    using Xunit;

    public class UpdateLauncherProgramTests
    {
        private static void RunMain(string parameterFile)
        {
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            try
            {
                main.Invoke(null, new object[] { new[] { parameterFile } });
            }
            catch (TargetInvocationException exception) when (exception.InnerException is InvalidOperationException)
            {
                // The closing Console.ReadKey has no console to read from in a test run.
            }
        }

        private static string WriteInstaller(string folder, string name, string marker)
        {
            string path = Path.Combine(folder, name);
            File.WriteAllText(path, "#!/bin/sh\necho run >> \"" + marker + "\"\n");
            Process.Start("chmod", "+x \"" + path + "\"").WaitForExit();
            return path;
        }

        [Fact]
        public void UpdateLauncherRunsAndDeletesEachInstallerOnceTheProcessHasEnded()
        {
            string folder = Directory.CreateTempSubdirectory("launcher").FullName;
            string marker = Path.Combine(folder, "marker.txt");
            string first = WriteInstaller(folder, "first.sh", marker);
            string second = WriteInstaller(folder, "second.sh", marker);
            string parameterFile = Path.Combine(folder, "parameters.txt");
            File.WriteAllLines(parameterFile, new[] { "NoSuchProcess" + Guid.NewGuid().ToString("N"), first, "", second });

            RunMain(parameterFile);

            Assert.False(File.Exists(first));
            Assert.False(File.Exists(second));
            Assert.Equal(new[] { "run", "run" }, File.ReadAllLines(marker));
        }

        [Fact]
        public void UpdateLauncherStopsReadingAtTheFirstMissingInstaller()
        {
            string folder = Directory.CreateTempSubdirectory("launcher").FullName;
            string marker = Path.Combine(folder, "marker.txt");
            string first = WriteInstaller(folder, "first.sh", marker);
            string later = WriteInstaller(folder, "later.sh", marker);
            string parameterFile = Path.Combine(folder, "parameters.txt");
            File.WriteAllLines(parameterFile, new[] { "NoSuchProcess" + Guid.NewGuid().ToString("N"), first, Path.Combine(folder, "missing.sh"), later });

            RunMain(parameterFile);

            Assert.False(File.Exists(first));
            Assert.True(File.Exists(later));
            Assert.Single(File.ReadAllLines(marker));
        }
    }
}
