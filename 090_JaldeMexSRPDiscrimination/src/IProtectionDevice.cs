namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// A low-voltage protection of a curve couple: a <c>CircuiBreakerDevice</c> or a <c>FuseDevice</c>.
    /// </summary>
    public interface IProtectionDevice
    {
    }
}
