namespace JaldeMex.RenravelBrick
{
    /// <summary>
    /// Identity and server with which the update client library is opened.
    /// </summary>
    public static class ConnectConstants
    {
        public static readonly string ApplicationId = Constants.ProductCodeRenravel.ToString("N").ToUpperInvariant();

        public static readonly string ServerAddress = Constants.ProductionFncUrl;
    }
}
