namespace JaldeMex.CustomerSoftware.IdqsFoundations.Registration
{
    /// <summary>
    /// The registration of the running application, as the application hands it in through its
    /// execution context. The About box only looks it up.
    /// </summary>
    public interface IRegistrationProvider
    {
    }
}
