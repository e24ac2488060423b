namespace JaldeMex.BrandIdentity.Windows
{
    /// <summary>
    /// The button a message dialog was closed with; None when it was closed without one.
    /// </summary>
    public enum MessageDialogResult
    {
        None,
        Ok,
        Cancel,
        Yes,
        No
    }
}
