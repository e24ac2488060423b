namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.Helpers
{
    /// <summary>
    /// Keys of a contact's phone, e-mail and address collections, as the neutral file export
    /// reads them.
    /// </summary>
    internal static class Keys
    {
        public const string WorkTypeKey = "WORK";
        public const string WorkFaxTypeKey = "WORKFAX";
        public const string HomeTypeKey = "HOME";
        public const string HomeFaxTypeKey = "HOMEFAX";
        public const string MobileTypeKey = "MOBILE";
    }
}
