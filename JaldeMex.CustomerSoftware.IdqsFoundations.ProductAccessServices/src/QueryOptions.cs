namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices
{
    /// <summary>
    /// Whether a query keeps what it matches.
    /// </summary>
    public enum QueryOptions
    {
        Include
    }
}
