using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonServiceLocator;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.UserNotification;
using JaldeMex.Automation.SoMachineBasic.Entities;
using JaldeMex.Automation.SoMachineBasic.PersistenceLayer;
using Xunit;
using CommandLine = JaldeMex.Automation.SoMachineBasic.TransfertTool.CommandLine;
using Device = ControllerDevice.ControllerDevice;
using ScriptAction = JaldeMex.Automation.SoMachineBasic.TransfertTool.ScriptAction;
using Tool = JaldeMex.Automation.SoMachineBasic.TransfertTool.TransfertTool;

namespace JaldeMex.Tests.TransfertTool
{
    /// <summary>
    /// Runs scripts as TransfertTool.Main does (services, script file, communication type, init,
    /// lower-cased lines, execution) against the stand-in controller plugged in over USB.
    /// </summary>
    public class TransfertToolScriptTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "tt006_" + Guid.NewGuid().ToString("N"));

        private static Device Controller
        {
            get { return Device.Attached[0]; }
        }

        public TransfertToolScriptTests()
        {
            Directory.CreateDirectory(folder);
            typeof(Tool).GetField("_logger", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, LoggerManager.Get("test"));
            Tool.Startup();
            // What App() takes from the App.config of the program.
            SoMachineBasicContext.Instance.CurrentProject.HardwareConfiguration.Plc.Cpu.Reference = "TM221CE16R";
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private ScriptAction Run(params string[] lines)
        {
            string script = Path.Combine(folder, "script.txt");
            File.WriteAllLines(script, lines);
            var scriptAction = new ScriptAction();
            scriptAction.InitScriptFile(script);
            scriptAction.InitCommunicationType(null);
            scriptAction.Init();
            scriptAction.ExecuteScriptActions(scriptAction.ReadScriptActions().ConvertAll(line => line.ToLower()));
            return scriptAction;
        }

        [Fact]
        public void Tt006BackupThenRestoreMovesMemoryWordsThroughTheController()
        {
            Controller.Words[10] = 1234;
            Controller.Words[11] = -5;
            Controller.Words[12] = 77;
            Controller.Words[13] = 99;

            Run("# save three words", "Backup MW 10 12 words.csv");

            Assert.Equal(new[] { "%MW10,1234", "%MW11,-5", "%MW12,77" }, File.ReadAllLines(Path.Combine(folder, "words.csv")));

            Controller.Words[10] = 0;
            Controller.Words[11] = 0;
            Controller.Words[12] = 0;
            File.AppendAllLines(Path.Combine(folder, "words.csv"), new[] { "", "%MW13,1" });

            ScriptAction restore = Run("Restore mw 10 12 WORDS.csv");

            Assert.False(restore.IsOnError);
            Assert.Equal(new short[] { 1234, -5, 77, 99 }, Controller.Words.Skip(10).Take(4).ToArray());
        }

        [Fact]
        public void Tt006BackupOfBitsWritesOnlyTheBitRange()
        {
            Controller.Bits[3] = true;

            Run("Backup M 2 4 bits.csv");

            Assert.Equal(new[] { "%M2,0", "%M3,1", "%M4,0" }, File.ReadAllLines(Path.Combine(folder, "bits.csv")));
        }

        [Fact]
        public void Tt006BackupWrittenInTheOrderItsErrorNamesRuns()
        {
            Controller.Words[30] = 42;
            var values = new Dictionary<string, string> { { "typeMemory", "MW" }, { "path", "named.csv" }, { "firstBit", "30" }, { "lastBit", "30" } };
            string order = ScriptAction.ErrorMessageLackParametersForBackupRestore.Split(':').Last().Trim();

            ScriptAction backup = Run("Onerror CONT", "Backup " + string.Join(" ", order.Split(' ').Select(name => values[name])));

            Assert.False(backup.IsOnError);
            Assert.Equal(new[] { "%MW30,42" }, File.ReadAllLines(Path.Combine(folder, "named.csv")));
        }

        [Fact]
        public void Tt006RestoreOfABadCsvLineWritesNothing()
        {
            Controller.Words[20] = 5;
            File.WriteAllLines(Path.Combine(folder, "bad.csv"), new[] { "%MW20,6", "%MW21;7" });

            var error = Assert.ThrowsAny<Exception>(() => Run("Restore MW 20 21 bad.csv"));

            Assert.Contains("Restore NOK", error.InnerException.Message);
            Assert.Equal(5, Controller.Words[20]);
        }

        [Fact]
        public void Tt006BadActionLineWithOnerrorStopEndsTheScript()
        {
            string script = Path.Combine(folder, "stop.txt");
            File.WriteAllLines(script, new[] { "Onerror STOP", "Frobnicate now", "Backup MW 0 1 never.csv" });
            var scriptAction = new ScriptAction();
            scriptAction.InitScriptFile(script);
            scriptAction.InitCommunicationType(null);
            scriptAction.Init();

            var error = Assert.ThrowsAny<Exception>(() => scriptAction.ExecuteScriptActions(scriptAction.ReadScriptActions().ConvertAll(line => line.ToLower())));

            Assert.Contains("Unknown Action: Frobnicate", error.InnerException.Message);
            Assert.True(scriptAction.IsOnError);
            Assert.False(File.Exists(Path.Combine(folder, "never.csv")));
        }

        [Fact]
        public void Tt006OnerrorContRunsTheLinesAfterAFailure()
        {
            ScriptAction scriptAction = Run("Onerror CONT", "Backup X 0 1 x.csv", "Backup MW 0 1 after.csv");

            Assert.True(scriptAction.IsOnError);
            Assert.True(File.Exists(Path.Combine(folder, "after.csv")));
        }

        [Fact]
        public void Tt006DownloadThenUploadMovesTheProjectFile()
        {
            var project = new ProjectDescriptor("Pumps", false);
            project.HardwareConfiguration.Plc.Cpu.Reference = "TM221CE40T";
            ServiceLocator.Current.GetInstance<IProjectPersistence>().Save(project, Path.Combine(folder, "pumps.smbk"));

            ScriptAction scriptAction = Run("Download \"pumps.smbk\"", "Upload \"back.smbk\"");

            Assert.False(scriptAction.IsOnError);
            Assert.Equal(File.ReadAllBytes(Path.Combine(folder, "pumps.smbk")), File.ReadAllBytes(Path.Combine(folder, "back.smbk")));
            Assert.Equal("TM221CE40T", ServiceLocator.Current.GetInstance<IProjectPersistence>().Load(Path.Combine(folder, "back.smbk")).HardwareConfiguration.Plc.Cpu.Reference);
        }

        [Fact]
        public void Tt006DownloadOfAFileThatIsNoProjectLeavesTheControllerAlone()
        {
            byte[] before = Controller.ProjectImage;
            File.WriteAllText(Path.Combine(folder, "notes.smbk"), "no project");

            Assert.ThrowsAny<Exception>(() => Run("Download \"notes.smbk\""));

            Assert.Equal(before, Controller.ProjectImage);
        }

        [Fact]
        public void Tt006SerialOptionPreparesTheSerialLink()
        {
            string script = Path.Combine(folder, "serial.txt");
            File.WriteAllLines(script, new[] { "Backup MW 0 1 serial.csv" });
            var commandLine = new CommandLine("TransfertTool");
            commandLine.SetCommand(new[] { "-f" + script, "-cSerial" });
            var scriptAction = new ScriptAction();
            scriptAction.InitScriptFile(script);
            scriptAction.InitCommunicationType(commandLine.communicationTypeCommand);
            scriptAction.Init();

            var error = Assert.ThrowsAny<Exception>(() => scriptAction.ExecuteScriptActions(scriptAction.ReadScriptActions()));

            // No serial controller here: the link fails where it is prepared, not later for want of one.
            Assert.Equal("PrepareCommunicationType unsuccessful", error.InnerException.InnerException.Message);
        }

        [Fact]
        public void Tt006UpdateSendsTheFirmwareFile()
        {
            File.WriteAllBytes(Path.Combine(folder, "fw_1_4.bin"), new byte[] { 1, 2, 3 });

            Run("Update \"fw_1_4.bin\"");

            Assert.Equal("fw_1_4", Controller.FirmwareVersion);
        }
    }

    public class TransfertToolCommandLineTests
    {
        [Fact]
        public void Tt006AQuestionOnAnInputThatHasRunOutIsCancelled()
        {
            var user = (INotifyUser)Activator.CreateInstance(typeof(Tool).Assembly.GetType("TransfertTool.UserNotification"));
            TextReader input = Console.In;
            Console.SetIn(new StringReader(""));
            try
            {
                Assert.Equal(QuestionResponses.No, user.Ask("Overwrite the controller's project?", QuestionResponses.YesNo));
            }
            finally
            {
                Console.SetIn(input);
            }
        }

        [Fact]
        public void Tt006CommandLineTakesTheValuesGluedToTheirOptions()
        {
            var commandLine = new CommandLine("TransfertTool");
            string[] args = { "-fScripts/Run.TXT", "-cUSB", "-lrun.log" };

            commandLine.CheckCommand(args);
            commandLine.SetCommand(args);

            Assert.Equal("scripts/run.txt", commandLine.scriptCommand);
            Assert.Equal("usb", commandLine.communicationTypeCommand);
            Assert.Equal("run.log", commandLine.logfileCommand);
            Assert.False(commandLine.Help);
        }

        [Fact]
        public void Tt006CommandLineWithoutScriptOrWithAnUnknownOptionIsRefused()
        {
            var commandLine = new CommandLine("TransfertTool");

            Assert.Contains("-f", Assert.ThrowsAny<Exception>(() => commandLine.CheckCommand(new[] { "-cusb" })).Message);
            Assert.Contains("-x", Assert.ThrowsAny<Exception>(() => commandLine.CheckCommand(new[] { "-fa.txt", "-xyz" })).Message);
            commandLine.CheckCommand(new[] { "-h" });
        }
    }
}
