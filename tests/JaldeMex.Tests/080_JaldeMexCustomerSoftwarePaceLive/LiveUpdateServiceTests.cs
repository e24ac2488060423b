namespace JaldeMex.Tests.LiveUpdate
{
    using System;
    using System.Threading;
    using JaldeMex.CustomerSoftware.Pace.LiveUpdate;
    using Xunit;

    /// <summary>The live update service the splash screen and the start page use, over the update brick.</summary>
    public class LiveUpdateServiceTests
    {
        [Fact]
        public void CheckForUpdates_EndsInTheBricksError_AndOffersNoUpdate()
        {
            var service = new LiveUpdateService(Guid.NewGuid(), "1.0");
            CheckUpdateCompletedEventArgs completed = null;
            var done = new ManualResetEventSlim();
            service.CheckUpdateCompleted += (sender, e) => { completed = e; done.Set(); };

            service.StartCheckUpdate();

            // The brick's hidden strings are not decoded and its update server is not rebuilt: the check fails.
            Assert.True(done.Wait(30000));
            Assert.IsType<LiveUpdateCheckUpdatesException>(completed.Error);
            Assert.False(service.IsCheckingUpdate);
            Assert.False(service.IsUpdateInformationAvailable);
            // The splash screen's synchronous check gets the same error, which its view model catches.
            Assert.Throws<LiveUpdateCheckUpdatesException>(() => service.CheckUpdate());
        }
    }
}
