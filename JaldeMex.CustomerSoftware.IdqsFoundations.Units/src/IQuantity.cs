namespace JaldeMex.CustomerSoftware.IdqsFoundations.Units
{
    /// <summary>
    /// A quantity: a value with its unit, shown through its own ToString.
    /// </summary>
    public interface IQuantity
    {
    }
}
