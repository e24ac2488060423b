namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.DialogBox
{
    /// <summary>
    /// The icon of a dialog box; each name also names the embedded image Dialog&lt;name&gt;.png.
    /// </summary>
    public enum DialogIcon
    {
        Information,
        Question,
        Warning,
        Error,
        Stop,
        Shield,
        Critical,
        Wait
    }
}
