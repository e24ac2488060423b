namespace JaldeMex.CustomerSoftware.IdqsFoundations.Persistence
{
    /// <summary>
    /// Event handler for notification of error in attribute syntax or semantics.
    /// </summary>
    public delegate void AttributeErrorOccurredEventHandler(
        object sender,
        AttributeErrorEventArgs e
    );
}
