namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GuiUseCaseExceptions
{
    /// <summary>
    /// Message identifiers of the GUI use case exceptions (keys of GuiUseCaseExceptionResource).
    /// </summary>
    public static class GuiUseCaseExceptionCodeEnumeration
    {
        public const string UnknownException = "UnknownException";
        public const string NoNeutral_Data = "NoNeutral_Data";
        public const string RequestSent = "RequestSent";
        public const string ExportDwg_ServiceError = "ExportDwg_ServiceError";
        public const string RequestNotCompleted = "RequestNotCompleted";
    }
}
