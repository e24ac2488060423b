namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// The button that closed a dialog box. Cancel comes first, so a dialog closed without a button
    /// reads Cancel, as the close command records it. OK is the same value as Ok: callers use both.
    /// </summary>
    public enum DialogButtonResult
    {
        Cancel,
        Ok,
        OK = Ok,
        Yes,
        No,
        YesToAll,
        NoToAll,
        Close,
        Abort,
        Ignore
    }
}
