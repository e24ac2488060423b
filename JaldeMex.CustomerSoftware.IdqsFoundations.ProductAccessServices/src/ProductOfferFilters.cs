namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices
{
    /// <summary>
    /// The filters a query applies to the offer; a new instance filters nothing.
    /// </summary>
    public class ProductOfferFilters
    {
    }
}
