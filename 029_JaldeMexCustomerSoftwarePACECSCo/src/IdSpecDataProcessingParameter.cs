namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.IdSpec {
    /// <summary>
    /// Define all the parameters sent to queue (but not used for deletion).
    /// </summary>
    public class IdSpecDataProcessingParameter {
        
        /// <summary>
        /// A simple constructor that initializes target Ecodial version, IDSpec version, culture and email to which the result is to be sent once the conversion is processed.
        /// </summary>
        /// <param name="email">User email to which the result is to be sent once the conversion is processed.</param>
        /// <param name="ecodialVersion">Destination E-Designer version.</param>
        /// <param name="culture">Destination E-Designer language.</param>
        /// <param name="idSpecVersion">idSpec version dedicated to Ecodial version of the file sent in parameter.</param>
        public IdSpecDataProcessingParameter(string email, string ecodialVersion, string culture, string idSpecVersion) {
            // Values are stored as given with no checks; they are later joined with "\n" into the
            // queue message, so a value containing a newline changes the field count and the
            // message is then not read back as a processing message.
            Email = email;
            EcodialVersion = ecodialVersion;
            Culture = culture;
            IdSpecVersion = idSpecVersion;
        }

        /// <summary>
        /// Gets the email of the user requesting the processing of IdSpec file from browser.
        /// </summary>
        public string Email { get; private set; }

        /// <summary>
        /// Gets the Ecodial version used by the user requesting the processing of IdSpec file from browser.
        /// </summary>
        public string EcodialVersion { get; private set; }
        
        /// <summary>
        /// Gets the culture.
        /// </summary>
        public string Culture { get; private set; }

        /// <summary>
        /// Gets the idSpecVersion.
        /// </summary>
        public string IdSpecVersion { get; private set; }
    }
}
