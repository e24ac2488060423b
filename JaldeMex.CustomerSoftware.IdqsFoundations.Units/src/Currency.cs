namespace JaldeMex.CustomerSoftware.IdqsFoundations.Units
{
    /// <summary>
    /// The unit of a price, known by its ISO code.
    /// </summary>
    public class Currency : Unit
    {
        public Currency(string isoCode)
            : base(isoCode)
        {
        }
    }
}
