namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// The logistic data of an item: how many sales units make the minimum order, and its delivery
    /// time in weeks; either may be unknown.
    /// </summary>
    public class LogisticData
    {
        private readonly int? batchQuantity;
        private readonly int? deliveryTime;

        public LogisticData(int? batchQuantity, int? deliveryTime)
        {
            this.batchQuantity = batchQuantity;
            this.deliveryTime = deliveryTime;
        }

        public int? BatchQuantity
        {
            get { return batchQuantity; }
        }

        public int? DeliveryTime
        {
            get { return deliveryTime; }
        }
    }
}
