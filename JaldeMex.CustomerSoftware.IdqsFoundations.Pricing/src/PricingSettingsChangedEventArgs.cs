using System;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// Tells that the pricing settings of a pricing context changed.
    /// </summary>
    /// <typeparam name="T">The identifier of an item of the pricing context.</typeparam>
    public class PricingSettingsChangedEventArgs<T> : EventArgs
    {
    }
}
