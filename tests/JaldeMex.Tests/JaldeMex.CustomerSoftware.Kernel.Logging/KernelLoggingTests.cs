namespace JaldeMex.Tests.KernelLogging
{
    using System.Linq;

    using JaldeMex.CustomerSoftware.Kernel.Logging;
    using log4net;
    using log4net.Appender;
    using log4net.Config;
    using log4net.Core;
    using Xunit;

    [CollectionDefinition("KernelLogging", DisableParallelization = true)]
    public class KernelLoggingCollection
    {
    }

    // Logger's switch and indentation are process-wide: run alone.
    [Collection("KernelLogging")]
    public class KernelLoggingTests
    {
        private static readonly MemoryAppender Appender = new MemoryAppender();

        static KernelLoggingTests()
        {
            BasicConfigurator.Configure(LogManager.GetRepository(typeof(Logger).Assembly), Appender);
        }

        private static LoggingEvent[] Events(string text)
        {
            return Appender.GetEvents().Where(e => e.RenderedMessage.Contains(text)).ToArray();
        }

        [Fact]
        public void Log4NetLoggerWritesToTheLoggerOfTheType()
        {
            Log4NetLogger.Info(typeof(KernelLoggingTests), "calculate CC of --> [Q1]");

            LoggingEvent entry = Events("calculate CC of --> [Q1]").Single();
            Assert.Equal(typeof(KernelLoggingTests).FullName, entry.LoggerName);
            Assert.Equal(Level.Info, entry.Level);
        }

        [Fact]
        public void LoggerIndentsNestedEntriesAndWritesNothingWhileDisabled()
        {
            Logger.WriteInfoLogEntry("LOGTEST outer");
            Logger.Indent();
            Logger.WriteWarnLogEntry(ModuleEnum.ApplicationServices, "LOGTEST inner");
            Logger.Unindent();
            Logger.WriteExceptionLogEntry(ModuleEnum.ElectricalResources, "LOGTEST back");
            Logger.DisableLogging();
            Logger.WriteInfoLogEntry("LOGTEST hidden");
            Logger.EnableLogging();

            string indent = Events("LOGTEST outer").Single().RenderedMessage.Replace("LOGTEST outer", string.Empty);
            LoggingEvent inner = Events("LOGTEST inner").Single();
            Assert.Equal(indent + "    LOGTEST inner", inner.RenderedMessage);
            Assert.Equal("ApplicationServices", inner.LoggerName);
            Assert.Equal(Level.Warn, inner.Level);
            LoggingEvent back = Events("LOGTEST back").Single();
            Assert.Equal(indent + "LOGTEST back", back.RenderedMessage);
            Assert.Equal(Level.Error, back.Level);
            Assert.Empty(Events("LOGTEST hidden"));
        }
    }
}
