using JaldeMex.CustomerSoftware.IdqsFoundations.Units;

namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// One cost of an item: a quantity, a price in a currency when the cost is known in money.
    /// </summary>
    public class PricingValue
    {
        private readonly IQuantity value;

        public PricingValue(IQuantity value)
        {
            this.value = value;
        }

        public IQuantity Value
        {
            get { return value; }
        }
    }
}
