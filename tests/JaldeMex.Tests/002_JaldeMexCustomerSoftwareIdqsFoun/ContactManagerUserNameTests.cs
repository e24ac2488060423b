using System;
using JaldeMex.CustomerSoftware.IdqsFoundations.ContactManagement;
using Xunit;

namespace JaldeMex.Tests.ContactManagement
{
    public class ContactManagerUserNameTests
    {
        [Fact]
        public void ContactManager_BlankUserName_IsRejectedAsEmpty()
        {
            ArgumentException ex = Assert.Throws<ArgumentException>(() => new ContactManager("  "));

            Assert.Equal("user name cannot be empty.", ex.Message);
        }
    }
}
