namespace JaldeMex.CustomerSoftware.Pace.Shell.Tools
{
    /// <summary>
    /// The edge of a hot grid on which an item is dropped.
    /// </summary>
    public enum HotDropArea
    {
        HotDropNone,
        HotDropTop,
        HotDropLeft,
        HotDropBottom,
        HotDropRight
    }
}
