namespace JaldeMex.CustomerSoftware.Pace.Shell.Framework
{
    /// <summary>
    /// Implemented by components that want a callback from the observed component (the splash screen window
    /// from its view model).
    /// </summary>
    public interface IObserver
    {
        /// <summary>
        /// Carries no data; the receiver queries any state it needs.
        /// </summary>
        void Notify();
    }
}
