namespace JaldeMex.Tests.CompositeApplication
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Xml.Linq;
    using JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration;
    using Xunit;

    /// <summary>
    /// What the start reads before its first window, from the program's own assembly and configuration: the Shell's
    /// tracking identity (App.OnStartup hands it over; the Shell refuses an empty one) and the activation service the
    /// Bootstrapper builds, whose registration lives in the user data folder that the program's assembly names
    /// (092's UserData reads the entry assembly's company and product). The entry assembly is the process's: the test
    /// runs alone.
    /// </summary>
    [Collection("ProcessEnvironment")]
    public class ProgramStartTests
    {
        [Fact]
        public void TheStart_FindsTheShellsIdentity_AndKeepsTheUnregisteredActivationInTheProgramsUserFolder()
        {
            var settings = XDocument.Load(Path.Combine(AppContext.BaseDirectory, "JaldeMex.SRP.CompositeApplication.dll.config")).Root
                .Element("appSettings").Elements("add").ToDictionary(add => (string)add.Attribute("key"), add => (string)add.Attribute("value"));
            Assert.All(new[] { "Application.Name", "Application.Country", "Application.Version" }, key => Assert.False(string.IsNullOrEmpty(settings[key]), key));

            Assembly host = Assembly.GetEntryAssembly();
            Assembly.SetEntryAssembly(Assembly.Load("JaldeMex.SRP.CompositeApplication"));
            try
            {
                // As 087's ActivationServices builds it: no secure key is shipped.
                var service = new ActivationService(settings["Registration.ApplicationId"], 0, "en", settings["Application.Version"]);

                string programFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "JaldeMex", "SRP");
                Assert.StartsWith(programFolder + Path.DirectorySeparatorChar, RegistrationStorageAccess.Path);
                Assert.True(string.IsNullOrEmpty(service.State.LicenseKey));
            }
            finally
            {
                Assembly.SetEntryAssembly(host);
            }
        }
    }
}
