namespace JaldeMex.CustomerSoftware.IdqsFoundations.CS.Registration
{
    /// <summary>
    /// Persistent memory used to store registration parameters.
    /// </summary>
    public enum PersistentEnumeration
    {
        /// <summary>
        /// The storage backend is not defined.
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Registration parameters are stored in Windows registry.
        /// </summary>
        Registry =1,

        /// <summary>
        /// Registration parameters are stored in the file system.
        /// </summary>
        FileSystem = 2,
    }
}
