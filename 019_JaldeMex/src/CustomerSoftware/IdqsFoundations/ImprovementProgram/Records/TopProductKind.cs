namespace JaldeMex.CustomerSoftware.IdqsFoundations.ImprovementProgram.Records
{
    /// <summary>
    /// Kind of actions to associate to a top products.
    /// </summary>
    public enum TopProductKind
    {
        /// <summary>
        /// To indicate that the product was added into a BOM.
        /// </summary>
        AddedToBom = 0,
        
        /// <summary>
        /// To inidcate that the product's details were viewed.
        /// </summary>
        DetailsViewed = 1,

        /// <summary>
        /// To indicate other kind of action.
        /// </summary>
        Other = 2,
    }
}
