using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.SRP.GUI.Controller.GUIExportToDWGUseCase.Helpers
{
   /// <summary>
   /// Stores informations about the user
   /// whose request a DWG export
   /// </summary>  
    [DataContract]
    internal class ConversionRequest
    {
        /// <summary>
        /// Gets or sets MailAddress.
        /// </summary>
        [DataMember]
        public string MailAddress { get; set; }

        /// <summary>
        /// Gets or sets FirstName.
        /// </summary>
        [DataMember]
        public string FirstName { get; set; }
        /// <summary>
        /// Gets or sets LastName.
        /// </summary>
        [DataMember]
        public string LastName { get; set; }
        /// <summary>
        /// Gets or sets Company.
        /// </summary>
        [DataMember]
        public string Company { get; set; }
        /// <summary>
        /// Gets or sets Website.
        /// </summary>
        [DataMember]
        public string Website { get; set; }
        /// <summary>
        /// Gets or sets ProjectName.
        /// </summary>
        [DataMember]
        public string ProjectName { get; set; }
        
        /// <summary>
        /// Gets or sets NeutralFile.
        /// </summary>
        [DataMember]
        public string NeutralFile { get; set; }
        
        /// <summary>
        /// Gets or sets Language.
        /// </summary>
        [DataMember]
        public string Language { get; set; }

        /// <summary>
        /// DataContractSerializer does not run constructors on deserialization, so this constructor
        /// only matters for code that creates a request directly; any field left unset is sent as
        /// null.
        /// </summary>
        public ConversionRequest()
        {
        }
    }
}
