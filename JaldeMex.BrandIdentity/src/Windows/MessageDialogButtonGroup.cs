namespace JaldeMex.BrandIdentity.Windows
{
    /// <summary>
    /// The buttons a message dialog offers.
    /// </summary>
    public enum MessageDialogButtonGroup
    {
        Ok,
        OkCancel,
        YesNo,
        YesNoCancel
    }
}
