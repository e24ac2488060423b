namespace JaldeMex.CustomerSoftware.Kernel.Logging
{
    /// <summary>
    /// The modules that write log entries; each names the log4net logger its entries go to.
    /// </summary>
    public enum ModuleEnum
    {
        ApplicationServices,
        ElectricalResources,
        KernelElectricalResources,
    }
}
