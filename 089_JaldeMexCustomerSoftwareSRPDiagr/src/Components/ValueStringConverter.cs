namespace JaldeMex.CustomerSoftware.SRP.Diagram.Components
{
    /// <summary>
    /// Delegate defining a method that convert a string value to another string.
    /// </summary>
    /// <param name="inputValue">String to convert.</param>
    /// <returns>Value converted</returns>
    public delegate string ValueStringConverter(string inputValue);
}
