namespace JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces
{
    /// <summary>
    /// A configuration attached to a channel; callers pick the kind they handle with OfType.
    /// </summary>
    public interface IModuleChannelConfiguration
    {
    }
}
