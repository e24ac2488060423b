using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// The prices and logistic data of the items of a bill of materials, known by their identifier. The
    /// application hands it in through its execution context.
    /// </summary>
    /// <typeparam name="T">The identifier of an item.</typeparam>
    public interface IPricingContext<T>
    {
        /// <summary>
        /// Raised when the pricing settings change, so that prices must be read again.
        /// </summary>
        event EventHandler<PricingSettingsChangedEventArgs<T>> PricingSettingsChanged;

        /// <summary>
        /// Returns the prices of an item, or null when it has none.
        /// </summary>
        PricingData GetPricingData(T item);

        /// <summary>
        /// Returns the logistic data of an item, or null when it has none.
        /// </summary>
        LogisticData GetLogisticData(T item);
    }
}
