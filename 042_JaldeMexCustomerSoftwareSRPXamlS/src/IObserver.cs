using System;

namespace JaldeMex.CustomerSoftware.SRP.XamlSplashScreen
{
    /// <summary>
    /// Implemented by components that want a callback from the observed component.
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Carries no data; the receiver must query any state it needs.
        /// </summary>
        void Notify();
    }
}
