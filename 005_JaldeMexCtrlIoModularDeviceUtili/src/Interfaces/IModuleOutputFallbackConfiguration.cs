using JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces;

namespace JaldeMex.CtrlIo.ModularDeviceUtilities.Interfaces
{
    /// <summary>
    /// A channel configuration that says how an output behaves when communication fails.
    /// </summary>
    public interface IModuleOutputFallbackConfiguration : IModuleChannelConfiguration
    {
        /// <summary>
        /// Returns true if output fallback behavior is a fixed value.
        /// </summary>
        bool IsFixedValue { get; }

        /// <summary>
        /// Gets the fixed value bytes.
        /// </summary>
        byte[] FixedValueBytes { get; }
    }
}
