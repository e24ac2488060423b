namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    /// <summary>
    /// Result of the conversion of one file. The back ends name the three outcomes in two ways:
    /// NoFatalNoNonFatalError / NonFatalError / FatalError and Normal / Compliant / Failing.
    /// </summary>
    public enum ServiceConversionStatus
    {
        None,
        Undefined,
        NoFatalNoNonFatalError,
        NonFatalError,
        FatalError,
        Normal,
        Compliant,
        Failing,
    }

    /// <summary>
    /// Type of a message of a converter's technical log, given by the first letter of its code.
    /// </summary>
    public enum LogMessageType
    {
        Unknown,
        Information,
        Warning,
        Error,
    }
}
