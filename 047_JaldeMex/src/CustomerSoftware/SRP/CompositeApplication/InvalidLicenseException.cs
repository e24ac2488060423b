/*
 * Exception thrown when the user cancels registration or when login validation fails.
 */
using System;

namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication
{
    internal class InvalidLicenseException : Exception
    {
        public InvalidLicenseException()
        {
        }
    }
}
