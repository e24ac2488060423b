using System;
using System.IO;
using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
using Xunit;

namespace JaldeMex.Tests.Registration
{
    // The registration file is one for the process: every test class that registers shares this collection.
    [CollectionDefinition("RegistrationStorage")]
    public class RegistrationStorageCollection
    {
    }

    [Collection("RegistrationStorage")]
    public class RegistrationActivationServiceTests : IDisposable
    {
        private readonly string directory = Path.Combine(Path.GetTempPath(), "t051_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(directory))
                Directory.Delete(directory, true);
        }

        private ActivationService CreateService()
        {
            return new ActivationService("42", 0, "en", "1.0", directory);
        }

        [Fact]
        public void Activate_MadeUpKeys_AreRefusedAndNothingIsStored()
        {
            ActivationService service = CreateService();
            bool succeeded = false;
            service.ActivationSucceeded += (s, e) => succeeded = true;

            Assert.False(service.Activate("ABCD-EFGH-IJKL-MNOP"));
            Assert.False(service.Activate(new string('9', 30)));
            Assert.False(service.Activate("98ds3azyvn5kwxe6rmo2hucg0ib7q1"));
            Assert.Throws<ArgumentNullException>(() => service.Activate(""));

            Assert.False(succeeded);
            Assert.True(string.IsNullOrEmpty(service.State.LicenseKey));
            Assert.Equal("0042", service.ApplicationId);
        }

        [Fact]
        public void CountingTrial_EachLaunchIsCounted_AndANewStartDoesNotResetIt()
        {
            ActivationService service = CreateService();
            service.Init(3);
            Assert.Equal(ModeEnumeration.Counting, service.State.RegistrationMode);
            Assert.Equal(3, service.State.RemainingCount);

            service.IncrementLaunchCount();
            Assert.Equal(2, service.State.RemainingCount);

            ActivationService restarted = CreateService();
            restarted.Init(10);
            restarted.IncrementLaunchCount();

            Assert.Equal(1, restarted.State.RemainingCount);
            Assert.Equal(3, restarted.State.MaximumLaunch);
            Assert.DoesNotContain("CurrentLaunchCount>1<", File.ReadAllText(Path.Combine(directory, "Registration.reg")));
        }

        [Fact]
        public void DurationTrial_CountsRemainingDays()
        {
            ActivationService service = CreateService();
            service.Init(DateTime.Now.AddDays(30).AddHours(1));

            Assert.Equal(ModeEnumeration.Duration, service.State.RegistrationMode);
            Assert.Equal(30, service.State.RemainingCount);
        }

        [Fact]
        public void Init_NegativeLaunchCount_IsRejected()
        {
            Assert.Throws<ArgumentOutOfRangeException>(() => CreateService().Init(-1));
        }
    }
}
