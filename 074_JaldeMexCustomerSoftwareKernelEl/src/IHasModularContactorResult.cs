using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.DisplayResults.Neutral;
using JaldeMex.CustomerSoftware.Kernel.ElectricalSolution.Solutions;

namespace JaldeMex.CustomerSoftware.Kernel.ElectricalTopology
{
    /// <summary>
    /// Interface for <see cref="Switch">Switch</see>
    /// </summary>
    public interface IHasModularContactorResult
    {
        /// <summary>
        /// Gets the ModularContactorDisplayResult of the Switch
        /// </summary>
        ModularContactorDisplayResult ModularContactorDisplayedResult { get; }

        /// <summary>
        /// Gets or sets the ModularContactorSizingResult of the Switch
        /// </summary>
        ModularContactorSizingResult ModularContactorSizingResult { get; set; }

        /// <summary>
        /// Update the contactor displayed value
        /// </summary>
        /// <remarks>
        /// This method should be called after CircuitBreakerSizingResult and RcdSizingResult computation.
        /// </remarks>
        void UpdateModularContactorDisplayedValue();
    }
}
