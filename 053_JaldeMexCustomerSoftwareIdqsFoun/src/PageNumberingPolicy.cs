namespace JaldeMex.CustomerSoftware.IdqsFoundations.DocumentGenerator
{
    /// <summary>
    /// Defines the different numbering policies.
    /// </summary>
    public enum PageNumberingPolicy
    {
        /// <summary>
        /// Let MS-Word manage the page numbering.
        /// </summary>
        Default,
        
        /// <summary>
        /// Force MS-Word to continue page numbering with Previous section.
        /// </summary>
        ContinueFromPreviousSection,
        
        /// <summary>
        /// Force MS-Word to start a new numbering at a specific page.
        /// </summary>
		StartAt
    }
}
