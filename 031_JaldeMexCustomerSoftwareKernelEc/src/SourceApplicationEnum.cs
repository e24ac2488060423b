namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Application a project came from; IDSPECPLUS, the first member, is the default, not UNDEFINED.
    /// </summary>
    public enum SourceApplicationEnum
    {
        IDSPECPLUS,
        UNDEFINED,
        Ecodial
    }
}
