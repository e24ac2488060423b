namespace JaldeMex.CustomerSoftware.IdqsFoundations.CSProduct
{
    /// <summary>
    /// What a configured product was made from: the catalogue item it configures.
    /// </summary>
    public class ProductSeed
    {
        private readonly string itemId;

        public ProductSeed(string itemId)
        {
            this.itemId = itemId;
        }

        public string ItemId
        {
            get { return itemId; }
        }
    }
}
