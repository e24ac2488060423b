namespace JaldeMex.Tests.Infrastructure
{
    using System;
    using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
    using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.CommonTools;
    using Xunit;

    /// <summary>The registration flow's helpers: the signed-in user kept on this machine, and the
    /// shared activation service, whose licence check no sign-in replaces.</summary>
    [Collection("RegistrationStorage")]
    public class InfrastructureActivationTests
    {
        [Fact]
        public void SignedInUserIsRegisteredOnThisMachineUnderTheNameTheUserAddressGives()
        {
            UserData data = UserData.GetApplicationData(true, false, false);
            data.Remove("PRMRegistration");
            var handler = new PRMRegistrationHandler();
            try
            {
                Assert.False(handler.IsUserRegistered());

                Assert.Equal("Ann Lee", handler.StoreRegistration("{\"name\":\"Ann Lee\",\"email\":\"ann@example.org\"}"));

                Assert.True(new PRMRegistrationHandler().IsUserRegistered());
            }
            finally
            {
                data.Remove("PRMRegistration");
            }
        }

        [Fact]
        public void NoSignInTokenBuildsAnActivationWithoutTheApplicationsRegistrationSettings()
        {
            ActivationServices.Instance.ResetActivationService();

            Assert.Throws<ArgumentNullException>(() => ActivationServices.Instance.GetActivationService("Let it pass"));
            Assert.Throws<ArgumentNullException>(() => ActivationServices.Instance.GetActivationService());
        }
    }
}
