namespace JaldeMex.Omega.Services.Standalone.EtsManagement
{
    /// <summary>
    /// How a bus interface is reached.
    /// </summary>
    public enum DisplayConnectionInterfaceType
    {
        USB,
        Ethernet
    }
}
