namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource
{
    /// <summary>
    /// The start-up captions and messages of the bootstrapper (BootstrapperResource.resx), read by key through a
    /// ComponentResourceManager.
    /// </summary>
    internal class BootstrapperResource
    {
    }
}
