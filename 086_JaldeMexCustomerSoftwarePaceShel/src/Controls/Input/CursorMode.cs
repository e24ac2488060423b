namespace JaldeMex.CustomerSoftware.Pace.ShellToolkit.Controls.Input
{
    /// <summary>
    /// How <see cref="SECursor"/> restores cursors: OnlyIdle clears the override once the
    /// application is idle, OnlyStack restores the previous cursor at once.
    /// </summary>
    public enum CursorMode
    {
        OnlyIdle,
        OnlyStack
    }
}
