namespace JaldeMex.CustomerSoftware.SRP.CompositeApplication.Resource
{
    /// <summary>
    /// The texts of the language dialog (CompositeApplicationResource.resx), read by key through a
    /// ComponentResourceManager.
    /// </summary>
    internal class CompositeApplicationResource
    {
    }
}
