namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// The set of buttons that <see cref="MessageDialogBox"/> shows. OK and OKCancel are the same
    /// values as Ok and OkCancel: callers use both spellings.
    /// </summary>
    public enum DialogButtons
    {
        Ok,
        OK = Ok,
        OkCancel,
        OKCancel = OkCancel,
        YesNo,
        YesNoCancel,
        YesNoToAllCancel,
        Close,
        Abort
    }
}
