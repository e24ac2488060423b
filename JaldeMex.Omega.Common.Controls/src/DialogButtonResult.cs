namespace JaldeMex.Omega.Common.Controls
{
    /// <summary>
    /// The button that closed a dialog.
    /// </summary>
    public enum DialogButtonResult
    {
        Cancel,
        Ok
    }
}
