namespace JaldeMex.CustomerSoftware.Kernel.Ecodial34Compatibility
{
    /// <summary>
    /// Application a project came from; UNDEFINED is the last member, not the default.
    /// </summary>
    public enum SourceApplicationEnum
    {
        IDSPECPLUS,
        UNDEFINED
    }
}
