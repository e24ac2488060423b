namespace JaldeMex.CustomerSoftware.Kernel.Controller
{
    /// <summary>
    /// An enumeration of the kernel clipboard states.
    /// </summary>
    internal enum KernelClipboardStates
    {
        /// <summary>
        /// No clipboard operation in progress.
        /// </summary>
        None,

        /// <summary>
        /// A copy operation is in progress.
        /// </summary>
        Copying,

        /// <summary>
        /// A cut operation is in progress.
        /// </summary>
        Cutting,
    }
}
