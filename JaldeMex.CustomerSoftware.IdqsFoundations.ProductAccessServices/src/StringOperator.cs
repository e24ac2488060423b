namespace JaldeMex.CustomerSoftware.IdqsFoundations.ProductAccessServices
{
    /// <summary>
    /// How a query compares a text.
    /// </summary>
    public enum StringOperator
    {
        Equal
    }
}
