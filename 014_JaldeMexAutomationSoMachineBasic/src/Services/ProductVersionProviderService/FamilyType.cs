namespace JaldeMex.Automation.SoMachineBasic.Services.ProductVersionProviderService
{
    /// <summary>
    /// Defines possible products
    /// </summary>
    public enum FamilyType
    {
        /// <summary>
        /// Unknown product
        /// </summary>
        Unknown,

        /// <summary>
        /// M221 product
        /// </summary>
        M221,
        
        /// <summary>
        /// Xintu product
        /// </summary>
        Xintu
    }
}
