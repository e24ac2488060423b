namespace JaldeMex.SRP.Discrimination
{
    /// <summary>
    /// None is the default value, so an uninitialized state reads as None rather than Error.
    /// </summary>
    public enum DiscriminationStateEnum
    {
        None,
        Full,
        Limited,
        Error
    }
}
