using System.ServiceProcess;

/// <summary>
/// Main class, called when the service starts.
/// </summary>
internal static class ServiceHostProgram
{
    /// <summary>
    /// Starts the service.
    /// </summary>
    private static void Main()
    {
        // Blocks until the service stops. It only works when started by the Service Control
        // Manager, not run directly.
        ServiceBase.Run(new ServiceBase[] { new SutWindowsService() });
    }
}
