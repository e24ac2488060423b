/*
 * Treats the application as already activated. Its state reports the largest limits the types
 * allow, Activate accepts any code, and the launch, validity, server, migration and reinitialize
 * calls do nothing. Only ApplicationId holds data, set once in the constructor.
 */
using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    public class PreActivatedActivationService : IActivationService
    {
        public PreActivatedActivationService(string applicationId)
        {
            this.applicationId = applicationId;
        }

        public string ApplicationId
        {
            get
            {
                return applicationId;
            }
        }
        private string applicationId;

        public IActivationState State
        {
            get
            {
                // A new state object is built on each read, but it stores nothing, so every
                // instance reports the same fixed values.
                return new PreActivatedActivationState();
            }
        }

        public IRegistrationService RegistrationService
        {
            get
            {
                // No registration service exists behind this class, so any caller reading this
                // property gets NotImplementedException.
                throw new NotImplementedException();
            }
        }

        public event EventHandler<EventArgs> ActivationSucceeded;

        /// <summary>
        /// The code is never read, so null or empty input also returns true; listeners are notified
        /// on every call, not only the first.
        /// </summary>
        public bool Activate(string activationCode)
        {
            // Raise event to notify listeners that activation has occured
            if (ActivationSucceeded != null)
            {
                ActivationSucceeded(this, new EventArgs());
            }
            return true;
        }

        public void IncrementLaunchCount()
        {
        }

        public void ExtendKeyValidity()
        {
        }

        public void SendValidationInformation(bool validate, string key)
        {
        }

        public void MigrateLicenseKey(string oldApplicationId)
        {
        }

        public void Reinitialize()
        {
        }

        /// <summary>
        /// Limits are DateTime.MaxValue and int.MaxValue. RegistrationMode stays Undefined because
        /// neither counting nor duration applies.
        /// </summary>
        private class PreActivatedActivationState : IActivationState
        {
            public string LicenseKey
            {
                get { return "PreActivated"; }
            }

            public ModeEnumeration RegistrationMode
            {
                get { return ModeEnumeration.Undefined; }
            }

            public DateTime MaximumDate
            {
                get { return DateTime.MaxValue; }
            }

            public int MaximumLaunch
            {
                get { return int.MaxValue; }
            }

            public int RemainingCount
            {
                get { return int.MaxValue; }
            }
        }
    }
}
