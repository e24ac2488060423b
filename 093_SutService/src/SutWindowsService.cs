#region Using Statements
using System;
using System.Reflection;
using System.ComponentModel;
using System.IO;
#pragma warning disable 0105
using System.ServiceModel;
#pragma warning restore 0105
using System.ServiceProcess;
using System.Threading;
using JaldeMex.RenravelDataCollectorBrick;
using JaldeMex.SoftwareUpdate;
using JaldeMex.SutContracts;
#endregion Using Statements

/// <summary>
/// Class used to start the SUT service instances.
/// </summary>
public sealed class SutWindowsService : ServiceBase
{
    /// <summary>
    /// Set when the service is asked to stop.
    /// </summary>
    private bool _StopRequested;

    /// <summary>
    /// Service (host) serving end users.
    /// </summary>
    private ServiceHost _ServiceHost;

    /// <summary>
    /// Worker that runs the service host.
    /// </summary>
    private static readonly BackgroundWorker _HostWorker = new BackgroundWorker();

    /// <summary>
    /// Component inheritance
    /// </summary>
    private IContainer components;

    /// <summary>
    /// Initializes a new instance of the service.
    /// </summary>
    public SutWindowsService()
    {
        // CanShutdown and CanHandlePowerEvent make the SCM call OnShutdown and OnPowerEvent.
        // Without them those overrides never run.
        this.InitializeComponent();

        // Determine if the service can be shut down during system shutdown or not.
        this.CanShutdown = true;

        // Determine if the service can be suspended on a shutdown of the system or not.
        this.CanHandlePowerEvent = true;
    }

    #region Methods used during "visual" debugging.

    /// <summary>
    /// Start the service from an assembly.
    /// Note: This method is meant to be used only during debugging of the service, as the service is
    ///       normally initiated and started by the SCM (Service Control Manager).
    /// </summary>
    public void RunOnStart()
    {
        // OnStart does not read its arguments, so null is enough here.
        this.OnStart(null);
    }

    #endregion Methods used during "visual" debugging.

    #region Methods overriden from ServiceBase class.

    /// <summary>
    /// Method that handle scenarios when the service is started and the OnStart method of ServiceBase is called.
    /// Note: All public methods of this class is only allowed to do these tasks if the
    ///       service is without faults, such as parameter errors  etcetera.
    /// </summary>
    /// <param name="args">Normally the array is empty</param>
    protected override void OnStart(string[] args)
    {
        // Runs before the logging setup below, so these messages use the default log
        // configuration. Throwing from OnStart makes the start fail, and the SCM stops the
        // service.
        System.Collections.Generic.List<string> failedDlls = IntegrityCheckForUsedDlls.DllIntegrityCheck();
        if (failedDlls.Count > 0)
        {
            Global.Log.Fatal(StringCache.GetString96());
            foreach (string dll in failedDlls)
            {
                Global.Log.Info(StringCache.GetString97() + dll);
            }
            throw new Exception(StringCache.GetString98());
        }

        // Setup logging
        Global.UseNonDefaultLoggingConfig(Path.Combine(Global.GetExecutingAssemblyDirectory(), StringCache.GetString99()), StringCache.GetString100());
        // Find out more about the process and machine running the service.
        LogEnvironment();

        // Ensure that we are relevant to machines only allowing TLS1.2 protocol.
        InternetUtilities.EnableTls12();

        Global.Log.Info(StringCache.GetString101());

        // During startup of the service, load the archived data and set up for archiving.
        UsageDataManager.GetInstance().LoadArchive();

        // Adjust the archive delay and cleanup delay if wanted
        ConfigureDelays();

        // Start up the archiving and archive cleanup.
        Global.Log.Info(StringCache.GetString102());
        // Order matters. The archive is loaded and the delays are set before the workers start, so
        // the workers see the loaded groups and the stored period start, and their first sleep
        // already uses the configured intervals.
        UsageDataManager.GetInstance().StartWorkers();

        Global.Log.Info(StringCache.GetString103());
        // Priamry feature: execute the code the service is meant to execute.
        _HostWorker.DoWork += this.HostWorker_DoWork;
        // The handler is added to a static worker on every call, so OnStart must run only once per
        // process. A second RunWorkerAsync while the worker is busy throws.
        _HostWorker.RunWorkerAsync();
    }

    protected override bool OnPowerEvent(PowerBroadcastStatus powerStatus)
    {
        // Only logs; the base class result is passed on.
        Global.Log.Info(StringCache.GetString104() + powerStatus);
        return base.OnPowerEvent(powerStatus);
    }

    /// <summary>
    ///     Executed when a Stop command is sent to the service by the Service Control Manager (SCM).
    ///     When this method is executed, the service stops logging and is halted.
    /// </summary>
    protected override void OnStop()
    {
        Global.Log.Info(StringCache.GetString105());
        // Pending changes are flushed before the host loop is told to stop. The host only notices
        // the flag at its next 10-second check.
        UsageDataManager.GetInstance().FlushArchive();
        this._StopRequested = true;
        base.OnStop();
    }

    /// <summary>
    /// Executed when the system shuts down.
    /// </summary>
    protected override void OnShutdown()
    {
        Global.Log.Info(StringCache.GetString106());
        // The same flush as OnStop, for system shutdown.
        UsageDataManager.GetInstance().FlushArchive();
        this._StopRequested = true;
        base.OnShutdown();
    }

    #endregion Methods overriden from ServiceBase class.

    #region NonPublic def'd methods.

    /// <summary>
    /// Shorten the worker intervals if the marker file exists in the service data folder.
    /// </summary>
    private static void ConfigureDelays()
    {
        try
        {
            // Allow custom worker intervals if the marker file exists,
            // otherwise the default values already loaded will be used.
            if (File.Exists(Path.Combine(SutGlobals.ServiceDataFolder, StringCache.GetString107())))
            {
                // When the marker file is present, the archive check runs every 10 s and cleanup
                // every 15 s. The save delay stays at 10 minutes, so saves still wait for 100
                // changes or that delay.
                UsageDataManager.GetInstance().SetWorkerSleepMs(10000);
                UsageDataManager.GetInstance().SetCleanupIntervalMs(15000);
            }
        }
        catch (Exception ex)
        {
            Global.Log.Error(StringCache.GetString108(), ex);
        }
    }

    /// <summary>
    /// Create service host and initiate host to serve Control Panel clients.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void HostWorker_DoWork(object sender, DoWorkEventArgs e)
    {
        try
        {
            Global.Log.Info(StringCache.GetString109());

            // Logging if possible which is the current directory
            string current_dir = Directory.GetCurrentDirectory();
            Global.Log.Info(StringCache.GetString110() + current_dir);

            // Logging path and creating variable for the path to the executing assembly.
            string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            Global.Log.Info(StringCache.GetString111() + path);

            // Create connection endpoint (the service will communicate with clients over a named pipe and
            // use the ISutService interface defined in SutContracts.dll/project)
            string basePipeAddress = StringCache.GetString112();

            // Default creation of a service host to be used to create communication channels.
            SutServiceHandler handler = new SutServiceHandler();
            _ServiceHost = new ServiceHost(handler);

            NetNamedPipeBinding binding = new NetNamedPipeBinding(NetNamedPipeSecurityMode.Transport);

            // We add the service endpoint
            _ServiceHost.AddServiceEndpoint(typeof(ISutService), binding, basePipeAddress);

            //Logging which pipe we expose
            Global.Log.Info(StringCache.GetString113() + basePipeAddress + StringCache.GetString114());

            // Open the host as it now is programed and start serving clients
            _ServiceHost.Open();
            Global.Log.Info(StringCache.GetString115());

            // Stay here, ServiceMain dispatcher stops it.
            while (!this._StopRequested)
            {
                // This 10-second poll is how long Close can lag behind a stop request.
                Thread.Sleep(10000);
            }

            Global.Log.Info(StringCache.GetString116());
            _ServiceHost.Close();
        }
        catch (Exception ex)
        {
            // Any failure here is only logged and the worker ends. The service itself keeps
            // running without the host.
            Global.Log.Error(StringCache.GetString117(), ex);
        }
    }

    /// <summary>
    /// Log various useful information about the process and machine running the service.
    /// </summary>
    private static void LogEnvironment()
    {
        // PadRight only widens values shorter than 50 characters. Longer ones are logged whole.
        int Length_of_version_number = 50;

        AssemblyName fv = Assembly.GetExecutingAssembly().GetName();

        // Very useful to logging the version of the assembly - easier to track bugs.
        Global.Log.Info(StringCache.GetString118());
        Global.Log.Info(StringCache.GetString119() + fv.Version.ToString().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString120() + Environment.OSVersion.ToString().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString121() + RegistryUtilities.GetFriendlyOperatingSystemName().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString122() + Environment.Is64BitOperatingSystem.ToString().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString123() + Environment.Version.ToString().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString124() + Environment.UserName.PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString125() + Environment.UserDomainName.PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString126() + Thread.CurrentThread.CurrentCulture.ToString().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString127() + Environment.CurrentDirectory.PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString128() + Global.GetExecutingAssemblyDirectory().PadRight(Length_of_version_number));
        Global.Log.Info(StringCache.GetString118());
    }

    #endregion NonPublic def'd methods.

    #region Ovrige stf.

    /// <summary>
    /// Component designer.
    /// </summary>
    /// <param name="disposing">0 is false and 1 is true</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify.
    /// The InitializeComponent method.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        this.ServiceName = StringCache.GetString80();
    }

    #endregion Ovrige stf.
}
