namespace JaldeMex.CustomerSoftware.Pace.ShellBusinessToolkit.ProductSheet.ViewModel
{
    /// <summary>
    /// What a product sheet window shows; its title is made from the name.
    /// </summary>
    public interface IProductSheetViewModel
    {
        string Name { get; }
    }
}
