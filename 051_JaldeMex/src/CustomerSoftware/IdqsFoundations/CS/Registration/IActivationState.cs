/*
 * Read-only licence snapshot returned by IActivationService.State: the key, a ModeEnumeration
 * value, and the date, launch and remaining-count limits.
 */
using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    public interface IActivationState
    {
        string LicenseKey
        {
            get;
        }

        ModeEnumeration RegistrationMode
        {
            get;
        }

        DateTime MaximumDate
        {
            get;
        }

        int MaximumLaunch
        {
            get;
        }

        int RemainingCount
        {
            get;
        }
    }
}
