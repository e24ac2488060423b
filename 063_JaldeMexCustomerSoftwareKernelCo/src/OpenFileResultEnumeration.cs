namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// <see cref="OpenFileResultEnumeration"/> enumeration.
    /// </summary>
    public enum OpenFileResultEnumeration
    {
        /// <summary>
        /// Unknown result of open file.
        /// </summary>
        Undefined,

        /// <summary>
        /// Successfully read
        /// </summary>
        FileOpenNoError,

        /// <summary>
        /// Project file is not the same with the Layout information
        /// </summary>
        FileOpenErrorCheckUseLayout,

        /// <summary>
        /// Other error
        /// </summary>
        FileOpenOtherError,
    }
}
