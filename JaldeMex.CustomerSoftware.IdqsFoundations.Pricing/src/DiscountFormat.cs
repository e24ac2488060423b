namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// How a discount ratio is written: in percent or per thousand.
    /// </summary>
    public enum DiscountFormat
    {
        Percent,
        PerThousand
    }
}
