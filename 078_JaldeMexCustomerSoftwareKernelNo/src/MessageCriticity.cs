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

        // The names below are those that callers across the tree use, each a criticity of its own.
        ERROR = 4,
        WARNING = 5,
        FunctionalAlarm = 6,
        Instruction = 7,
        QualityAlarm = 8,
        Unknown = 9,
    }
}
