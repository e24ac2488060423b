namespace JaldeMex.SutBrick
{
    /// <summary>
    /// Texts of the brick's log messages.
    /// </summary>
    internal static class TextResources
    {
        internal static string SpareMessageOne()
        {
            return "Sending a product counter to the usage service failed: ";
        }

        internal static string SpareMessageTwo()
        {
            return "Sending a min/max/avg value to the usage service failed: ";
        }
    }
}
