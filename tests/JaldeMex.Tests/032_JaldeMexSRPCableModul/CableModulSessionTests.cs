using System;
using System.IO;
using JaldeMex.SRP.CableModul;
using Xunit;

namespace JaldeMex.Tests.CableModul
{
    /// <summary>What a cable session refuses before it reaches the catalogue.</summary>
    public class CableModulSessionTests
    {
        [Fact]
        public void OpenRefusesAMissingDatabaseAndCloseNeedsAnOpenSession()
        {
            var manager = new CableModulManager();
            Assert.Throws<ArgumentNullException>(() => manager.Open(null));
            Assert.Throws<ArgumentException>(() => manager.Open(new CableModulManager.CableModulSessionInfo { RegulationArea = "EuropeCenelec", CultureInfoString = "en-US" }));
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".mdb");
            Assert.Throws<FileNotFoundException>(() => manager.Open(new CableModulManager.CableModulSessionInfo { Path = missing, RegulationArea = "EuropeCenelec", CultureInfoString = "en-US" }));

            // No session was opened, so there is nothing to close.
            Assert.False(manager.Close(Guid.NewGuid()));
        }
    }
}
