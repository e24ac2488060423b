namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// How a dialog box lays out its buttons: Vista shows the command-link area, Default the normal
    /// button row.
    /// </summary>
    public enum DialogDisplayMode
    {
        Default,
        Vista,
        Modal,
        Detail
    }
}
