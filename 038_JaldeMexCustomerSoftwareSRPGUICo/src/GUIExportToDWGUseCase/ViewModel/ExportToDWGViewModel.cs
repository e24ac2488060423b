namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.ViewModel
{
    /// <summary>
    /// The requester's details shown by the DWG export dialog and sent with the conversion
    /// request.
    /// </summary>
    public class ExportToDWGViewModel
    {
        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string EmailAddress { get; set; }

        public string CompanyName { get; set; }

        public string ProjectName { get; set; }

        public string Website { get; set; }
    }
}
