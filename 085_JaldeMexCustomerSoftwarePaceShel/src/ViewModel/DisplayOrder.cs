namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// The order of a product's components on the sheet: as the product holds them, or by reference.
    /// </summary>
    public enum DisplayOrder
    {
        Native,
        Alphabetic
    }
}
