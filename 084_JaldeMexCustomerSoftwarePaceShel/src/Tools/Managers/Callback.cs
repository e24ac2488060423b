namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools.Managers
{
    /// <summary>
    /// Called with the caller's state when a storyboard has played.
    /// </summary>
    public delegate void Callback(object state);
}
