using System.Linq;
using JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper;
using JaldeMex.Automation.SoMachineBasic.Common.CommonHelper.NLogUsage;
using NLog;
using NLog.Config;
using NLog.Targets;
using ILogger = JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Log.ILogger;
using Xunit;

namespace JaldeMex.Tests.CommonCoreLog
{
    // NLog's configuration and the current manager are shared by the whole process: this class runs alone.
    [CollectionDefinition("CommonCoreLog", DisableParallelization = true)]
    public class CommonCoreLogCollection
    {
    }

    [Collection("CommonCoreLog")]
    public class CommonCoreLogLoggingTests
    {
        private static MemoryTarget Configure()
        {
            var memory = new MemoryTarget("memory") { Layout = "${level}|${logger}|${message}" };
            var config = new LoggingConfiguration();
            config.LoggingRules.Add(new LoggingRule("*", LogLevel.Debug, memory));
            LogManager.Configuration = config;
            return memory;
        }

        [Fact]
        public void LoggerTakenEarlyWritesOnlyWhileTheNLogManagerLives()
        {
            ILogger logger = LoggerManager.Get("Early");
            MemoryTarget memory = Configure();
            logger.LogInfo("before {0}", 1);

            using (new NLogLoggerManager())
            {
                logger.LogWarn("during {0} and {1}", "a", 2);
                logger.LogError("not a format {x}", new System.Exception("e"));
                this.LogDebug("from {0}", "extension");
                Assert.Equal(new[]
                {
                    "Warn|Early|during a and 2",
                    "Error|Early|not a format {x}",
                    "Debug|" + typeof(CommonCoreLogLoggingTests).FullName + "|from extension"
                }, memory.Logs.ToArray());
            }

            logger.LogInfo("after");
            Assert.Null(LoggerManager.Current);
        }
    }
}
