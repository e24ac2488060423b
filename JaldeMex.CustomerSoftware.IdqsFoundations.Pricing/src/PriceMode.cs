namespace JaldeMex.CustomerSoftware.IdqsFoundations.Pricing
{
    /// <summary>
    /// Which prices are shown: none, the list price before tax, the net price after tax, or pricing
    /// switched off (prices are then not computed again).
    /// </summary>
    public enum PriceMode
    {
        None,
        BeforeTax,
        AfterTax,
        Disabled
    }
}
