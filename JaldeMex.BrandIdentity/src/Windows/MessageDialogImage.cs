namespace JaldeMex.BrandIdentity.Windows
{
    /// <summary>
    /// The image shown beside a message dialog's message.
    /// </summary>
    public enum MessageDialogImage
    {
        None,
        Information,
        Question,
        Warning,
        Forbidden
    }
}
