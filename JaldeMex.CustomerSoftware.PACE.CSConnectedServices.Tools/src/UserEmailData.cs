namespace JaldeMex.CustomerSoftware.PACE.CSConnectedServices.Tools
{
    using System;
    using System.Collections.ObjectModel;

    /// <summary>
    /// What the result email tells a user: where to, how long the results stay, and the files by outcome.
    /// </summary>
    public class UserEmailData
    {
        public UserEmailData(string email, int storageDuration, DateTime conversionEndDate, Collection<string> convertedFiles, Collection<string> filesWithWarnings, Collection<string> filesWithErrors)
        {
            this.Email = email;
            this.StorageDuration = storageDuration;
            this.ConversionEndDate = conversionEndDate;
            this.ConvertedFiles = convertedFiles;
            this.FilesWithWarnings = filesWithWarnings;
            this.FilesWithErrors = filesWithErrors;
        }

        public string Email { get; private set; }

        public int StorageDuration { get; private set; }

        public DateTime ConversionEndDate { get; private set; }

        public Collection<string> ConvertedFiles { get; private set; }

        public Collection<string> FilesWithWarnings { get; private set; }

        public Collection<string> FilesWithErrors { get; private set; }
    }
}
