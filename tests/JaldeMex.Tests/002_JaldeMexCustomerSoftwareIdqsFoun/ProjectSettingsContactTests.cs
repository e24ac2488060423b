using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.Pace.QuestionForms;
using JaldeMex.CustomerSoftware.Pace.QuestionForms.Shared;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Data;
using JaldeMex.CustomerSoftware.SRP.CompositeApplication.Infrastructure.Helpers;
using Xunit;

namespace JaldeMex.Tests.ContactManagement
{
    /// <summary>
    /// The project settings' author and company (the header's Settings window) are kept in the user's shared data
    /// and given to the next project. It points XDG_DATA_HOME at a folder of its own.
    /// </summary>
    [Collection("ProcessEnvironment")]
    public class ProjectSettingsContactTests
    {
        [Fact]
        public void TheAuthorAndCompanySavedWithTheSettingsComeBackInTheNextProject()
        {
            string home = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "t002_" + Guid.NewGuid().ToString("N"))).FullName;
            string previousHome = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", home);
            try
            {
                var project = new GuiProject();
                var author = new Person("Doe", "Jane");
                author.PhoneCollection.Add("WORK", new PhoneNumber("+33 1 00 00 00 00"));
                var company = new Company("Acme");
                project.Settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId).SetAsActive(new List<QuestionValue> { new QuestionValue<Person>(author.Id.ToString(), author) });
                project.Settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId).SetAsActive(new List<QuestionValue> { new QuestionValue<Company>(company.Id.ToString(), company) });
                QuestionFormHelper.SaveSettings(project.Settings, project);

                // The contacts were written with their collections, and read back with them (they were read as another version's).
                var next = new GuiProject();
                Person readAuthor = next.Settings.SingleQuestion<Person>(QuestionFormsId.UserFieldId).SelectedValues.Single().Value;
                Assert.Equal("Doe", readAuthor.Name);
                Assert.Equal("+33 1 00 00 00 00", readAuthor.PhoneCollection["WORK"].Number);
                Assert.Equal("Acme", next.Settings.SingleQuestion<Company>(QuestionFormsId.CompanyFieldId).SelectedValues.Single().Value.Name);
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", previousHome);
                Directory.Delete(home, true);
            }
        }
    }
}
