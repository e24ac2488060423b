namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// Message criticity. 
    /// </summary>
    public enum MessageCriticity
    {
        /// <summary>
        /// NOT USED
        /// </summary>
        Undefined = 0,

        /// <summary>
        /// Information Message
        /// </summary>
        Information = 1,

        /// <summary>
        /// Warning Message
        /// </summary>
        Warning = 2,

        /// <summary>
        /// Error Message
        /// </summary>
        Error = 3,   
    }
}
