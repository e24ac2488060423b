using System;

namespace JaldeMex.Automation.SoMachineBasic.Common.CommonCore.Lifecycle
{
    /// <summary>
    /// Tells who listens that the application has started.
    /// </summary>
    public static class LifecycleObserver
    {
        public static event EventHandler Started;

        public static void InformStarted()
        {
            EventHandler handler = Started;
            if (handler != null)
            {
                handler(null, EventArgs.Empty);
            }
        }
    }
}
