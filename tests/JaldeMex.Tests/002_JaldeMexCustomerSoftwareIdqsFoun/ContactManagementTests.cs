using System;
using System.IO;
using System.Linq;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement;
using Xunit;

namespace JaldeMex.Tests.ContactManagement
{
    /// <summary>The contact tests share the global format registry with the persistence tests.</summary>
    [Collection("Persistence registry")]
    public class ContactManagementTests : IDisposable
    {
        private readonly string user = "t002_" + Guid.NewGuid().ToString("N");
        private readonly string vcf = Path.Combine(Path.GetTempPath(), "t002_" + Guid.NewGuid().ToString("N") + ".vcf");

        public void Dispose()
        {
            UserData contacts = new UserData(Environment.SpecialFolder.ApplicationData, "Contacts");
            File.Delete(Path.Combine(contacts.Directory.FullName, user + ".xml"));
            File.Delete(vcf);
        }

        [Fact]
        public void ContactManager_SavedContactsAreLoadedBack()
        {
            Person person = new Person("Doe", "Jane");
            person.Title = "Dr";
            person.CompanyName = "Acme";
            person.BirthDate = new DateTime(1980, 5, 17);
            person.EmailCollection.Add("WORK", new Email("jane.doe@example.com"));
            Address address = new Address();
            address.Street = "1 Main Street";
            address.Locality = "Springfield";
            person.AddressCollection.Add("HOME", address);
            person.PhoneCollection.Add("MOBILE", new PhoneNumber("+33 6 00 00 00 00"));
            person.AdditionalInformation.Add("Note", "met at fair");
            Company company = new Company("Acme");

            ContactManager manager = new ContactManager(user);
            manager.Add(person);
            manager.Add(company);

            ContactManager reloaded = new ContactManager(user);

            Assert.Equal(2, reloaded.Contacts.Count);
            Person read = Assert.IsType<Person>(reloaded[person.Id]);
            Assert.Equal("Doe", read.Name);
            Assert.Equal("Jane", read.FirstName);
            Assert.Equal("Dr", read.Title);
            Assert.Equal("Acme", read.CompanyName);
            Assert.Equal(new DateTime(1980, 5, 17), read.BirthDate);
            Assert.Equal("jane.doe@example.com", read.EmailCollection["WORK"].EmailAddress);
            Assert.Equal("1 Main Street", read.AddressCollection["HOME"].Street);
            Assert.Equal("Springfield", read.AddressCollection["HOME"].Locality);
            Assert.Equal("+33 6 00 00 00 00", read.PhoneCollection["MOBILE"].Number);
            Assert.Equal("met at fair", read.AdditionalInformation["Note"]);
            Assert.Equal("Acme", Assert.IsType<Company>(reloaded[company.Id]).Name);

            reloaded.Remove(read);
            Assert.Single(new ContactManager(user).Contacts);
        }

        [Fact]
        public void ImportFromVCF_ReadsPersonFields_AndSearchFindsIt()
        {
            File.WriteAllText(vcf,
                "BEGIN:VCARD\r\nVERSION:2.1\r\nN:Smith;John;;Mr;\r\nBDAY:19750102\r\nORG:Globex\r\n" +
                "EMAIL;PREF;INTERNET:john@globex.com\r\nTEL;WORK;VOICE:+1 555 0100\r\nTEL;CELL:+1 555 0199\r\n" +
                "ADR;WORK:;;42 Elm Road;Shelbyville;OR;97000;USA \r\nNOTE:likes tea\r\nEND:VCARD\r\n");

            Person person = ContactServices.ImportFromVCF(vcf);

            Assert.Equal("Smith", person.Name);
            Assert.Equal("John", person.FirstName);
            Assert.Equal("Mr", person.Title);
            Assert.Equal(new DateTime(1975, 1, 2), person.BirthDate);
            Assert.Equal("Globex", person.CompanyName);
            Assert.Equal("john@globex.com", person.EmailCollection["WORK"].EmailAddress);
            Assert.Equal("+1 555 0100", person.PhoneCollection["WORK"].Number);
            Assert.Equal("+1 555 0199", person.PhoneCollection["MOBILE"].Number);
            Assert.Equal("42 Elm Road", person.AddressCollection["WORK"].Street);
            Assert.Equal("Shelbyville", person.AddressCollection["WORK"].Locality);
            Assert.Equal("likes tea", person.AdditionalInformation["Note"]);

            Person other = new Person("Brown", "Ann");
            var found = ContactServices.Search(new Contact[] { other, person }, c => c.Name == "Smith");
            Assert.Same(person, Assert.Single(found));
        }

        [Fact]
        public void ImportFromVCF_FilesTheWorkEmailAsWork_AndKeepsTheHomeOne()
        {
            File.WriteAllText(vcf, "BEGIN:VCARD\r\nN:Smith;John;;;\r\nEMAIL;WORK;INTERNET:john@globex.com\r\nEMAIL;HOME;PREF;INTERNET:john@home.org\r\nEND:VCARD\r\n");

            Person person = ContactServices.ImportFromVCF(vcf);

            Assert.Equal("john@globex.com", person.EmailCollection["WORK"].EmailAddress);
            Assert.Equal("john@home.org", person.EmailCollection["PERSONAL"].EmailAddress);
        }

        [Fact]
        public void ImportFromVCF_WithoutNameLine_ReturnsNull()
        {
            File.WriteAllText(vcf, "BEGIN:VCARD\r\nVERSION:2.1\r\nORG:Globex\r\nEND:VCARD\r\n");

            Assert.Null(ContactServices.ImportFromVCF(vcf));
        }
    }
}
