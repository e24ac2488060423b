#region Using statements
using System;
using System.ComponentModel;
using System.Configuration.Install;
using System.ServiceProcess;
#endregion

/// <summary>
/// Class that is used by the Framework to install the SUT Service.
/// </summary>
[RunInstaller(true)]
public sealed class ProjectInstaller : Installer
{
    /// <summary>
    /// Component container.
    /// </summary>
    private IContainer components = null;

    /// <summary>
    /// Installer of the service process.
    /// </summary>
    private ServiceProcessInstaller serviceProcessInstaller = null;

    /// <summary>
    /// Installer of the service.
    /// </summary>
    private ServiceInstaller serviceInstaller = null;

    /// <summary>
    /// Initializes a new instance of the ProjectInstaller class.
    /// </summary>
    public ProjectInstaller()
    {
        // The service runs as LocalSystem, so no user name or password is set, and it starts
        // automatically. The name it is installed under must match the ServiceName that
        // SutWindowsService sets, which reads the same string.
        this.InitializeComponent();
    }

    /// <summary>
    /// Releases the unmanaged resources used by the Component and optionally releases the managed resources.
    /// </summary>
    /// <param name="disposing">Indicates whether the method is invoked durring finalization or not.</param>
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
    /// Configure service to auto-start and describe itself.
    /// Note: this method is called during implementation of installer.
    /// </summary>
    private void InitializeComponent()
    {
        this.serviceProcessInstaller = new ServiceProcessInstaller();
        this.serviceInstaller = new ServiceInstaller();

        // service will run under system account
        this.serviceProcessInstaller.Account = ServiceAccount.LocalSystem;

        // service will have Start Type of Automatic
        this.serviceInstaller.StartType = ServiceStartMode.Automatic;

        // This is the service description
        this.serviceInstaller.Description = StringCache.GetString79();

        // This is its name in the Computer Management snap-in
        this.serviceInstaller.DisplayName = StringCache.GetString80();

        // This is the name by which the System recognizes the service
        this.serviceInstaller.ServiceName = StringCache.GetString80();

        // Service is installed under the local system account meaning that we do not need a password.
        this.serviceProcessInstaller.Password = null;
        this.serviceProcessInstaller.Username = null;

        // Set the installers to the Installers collection (the Installers collection is important during installation process)
        this.Installers.AddRange(new Installer[] { this.serviceProcessInstaller, this.serviceInstaller });
    }
}
