namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System.Resources;

    /// <summary>
    /// Resources a back end hands in to turn its converter's technical log into the user friendly log.
    /// </summary>
    public interface IXmlStepLogMessageParameter
    {
        ResourceManager CurrentResourceManager { get; }

        string UnknownMessageCodeResource { get; }

        string UnknownInformationCodeResource { get; }

        string UnknownWarningCodeResource { get; }

        string UnknownErrorCodeResource { get; }

        string StdWarningMessageResource { get; }

        string StdErrorMessageResource { get; }
    }
}
