/// <summary>
/// Type of complaint tracking system.
/// </summary>
internal enum ComplaintType
{
    /// <summary>
    /// CCMP.
    /// </summary>
    CCMP = 0,
    /// <summary>
    /// Mantis.
    /// </summary>
    Mantis = 1
}
