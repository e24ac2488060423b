namespace JaldeMex.CustomerSoftware.Kernel.Notifying
{
    /// <summary>
    /// Implementations return the translated text for an identifier; LocalizedMessage treats null
    /// or empty as no translation.
    /// </summary>
    public interface IMessageLocalizer
    {
        /// <summary>
        /// Get the the localized string given an identifier string
        /// The message ID.
        /// </summary>
        /// <param name="messageId">Message identifier</param>
        /// <returns>the localised string</returns>
        string GetString(string messageId);
    }
}
