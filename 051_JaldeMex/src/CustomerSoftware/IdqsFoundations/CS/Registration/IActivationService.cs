/*
 * Declares how an application is activated and licensed: Activate takes a code, State reports the
 * current key and limits, and listeners subscribe to ActivationSucceeded, which
 * PreActivatedActivationService raises from Activate.
 */
using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    public interface IActivationService
    {
        string ApplicationId
        {
            get;
        }

        IActivationState State
        {
            get;
        }

        IRegistrationService RegistrationService
        {
            get;
        }

        event EventHandler<EventArgs> ActivationSucceeded;

        bool Activate(string activationCode);

        void IncrementLaunchCount();

        void ExtendKeyValidity();

        void SendValidationInformation(bool validate, string key);

        void MigrateLicenseKey(string oldApplicationId);

        void Reinitialize();
    }
}
