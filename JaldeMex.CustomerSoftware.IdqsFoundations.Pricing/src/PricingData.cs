namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// The unit costs of an item: its list (base) cost and its cost after discount; either may be missing.
    /// </summary>
    public class PricingData
    {
        private readonly PricingValue baseUnitCost;
        private readonly PricingValue discountedUnitCost;

        public PricingData(PricingValue baseUnitCost, PricingValue discountedUnitCost)
        {
            this.baseUnitCost = baseUnitCost;
            this.discountedUnitCost = discountedUnitCost;
        }

        public PricingValue BaseUnitCost
        {
            get { return baseUnitCost; }
        }

        public PricingValue DiscountedUnitCost
        {
            get { return discountedUnitCost; }
        }
    }
}
