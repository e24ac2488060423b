namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// The medium-voltage protection of an MV/LV curve couple: an <c>MVFuseDevice</c>, an
    /// <c>MvDigitalRelay</c> or an <c>MvVIPRelay</c>.
    /// </summary>
    public interface IMVProtectionDevice
    {
    }
}
